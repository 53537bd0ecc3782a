using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Controls;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
	/// <summary>
	/// Base of the options dialogs laid out like ChartPreferencesForm: the page buttons
	/// (buttonPanel) at the left, the page shown (preferencePanel) at the right and a Close button
	/// below. Subclasses add the buttons and size the panels for their pages.
	/// </summary>
	internal class PreferencesForm : Form
	{
		protected PreferencesButtonPanel buttonPanel;
		protected Panel preferencePanel;
		protected Button btnClose;

		public PreferencesForm()
		{
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;

			buttonPanel = new PreferencesButtonPanel();
			buttonPanel.Location = new Point(8, 8);
			buttonPanel.Size = new Size(100, 352);
			Controls.Add(buttonPanel);

			preferencePanel = new Panel();
			preferencePanel.Location = new Point(116, 8);
			preferencePanel.Size = new Size(330, 352);
			preferencePanel.AutoScroll = true;
			preferencePanel.BorderStyle = BorderStyle.FixedSingle;
			preferencePanel.BackColor = Color.White;
			Controls.Add(preferencePanel);

			btnClose = new Button();
			btnClose.Text = "Close";
			btnClose.Location = new Point(371, 376);
			btnClose.Click += btnClose_Click;
			Controls.Add(btnClose);
			CancelButton = btnClose;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
