/*
 * A fixed-size dialog that hosts a single PanelCustomLayersConfiguration, built from the main
 * TabPanel's custom layers configuration and a layer id.
 */
using System.Windows.Forms;

using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
	public class CustomLayersForm : Form
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public CustomLayersForm()
			: this(-1)
		{ }

		public CustomLayersForm(int layerId)
		{
			InitializeComponent();
			// The layer id is passed through unchanged; the parameterless constructor passes -1.
			var custPanel = new PanelCustomLayersConfiguration(TabPanel.MainInstance.CustomLayersConfiguration, layerId);
			custPanel.Location = new System.Drawing.Point(5, 5);
			Controls.Add(custPanel);
		}
		#endregion

		#region Dispose & Designer code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CustomLayersForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 819);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(436, 858);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(436, 858);
			this.Name = "CustomLayersForm";
			this.Text = "Custom layers";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
