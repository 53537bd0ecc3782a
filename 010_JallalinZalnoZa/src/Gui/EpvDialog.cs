/*
 * Edits the discount rate of an EPV measure field and, when its first measure is interpolated,
 * that measure's interpolation factor. Each value change is written to the fields at once, so
 * results update live. Ok keeps the changes, while Cancel or any other way of closing restores the
 * values captured in the constructor. The initialized flag stops the handlers from writing while
 * the constructor is still setting control values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui
{
	internal class EpvDialog : Form 
	{
		/// <summary>
		/// The discount rate as a fraction at open time; the control shows it as a percentage.
		/// </summary>
		private decimal oldValue;
		private decimal oldValue2;

		private EpvMeasureField emf;
		private InterpolatedMeasureField imf;
		private bool initialized = false;

		private System.ComponentModel.IContainer components = null;
		private Label infoValueCaption;
		private NumericUpDown inputValue;
		private Button actionOk;
		private Button actionCancel;
		private NumericUpDown inputValue2;
		private Label infoSecondaryCaption;

		public EpvDialog(EpvMeasureField emf)
		{
			this.emf = emf;
			InitializeComponent();

			oldValue = emf.DiscountRate;
			
			inputValue.Minimum = 0.0M;
			inputValue.Maximum = 100.0M;
			inputValue.Increment = 1.0M;

			// The rate is stored as a fraction and shown times 100, so 0.05 shows as 5.00. It must
			// be between 0 and 1, or the assignment falls outside the control's 0–100 range.
			inputValue.Value = emf.DiscountRate * 100;
			inputValue.DecimalPlaces = 2;
			
			infoValueCaption.Text = "Discount rate (%)";
			this.Text = emf.Caption;

			// There are three cases. An interpolated first measure enables the second control. A
			// nested EPV field leaves the second control visible with its designer caption. Any
			// other measure hides the second control.
			if (emf.Measures[0] is InterpolatedMeasureField)
			{
				imf = (InterpolatedMeasureField)emf.Measures[0];

				this.inputValue2.Minimum = (decimal)imf.FactorMin;
				this.inputValue2.Maximum = (decimal)imf.FactorMax;
				this.inputValue2.Increment = (decimal)imf.FactorGranularity;

				this.inputValue2.Value = (decimal)imf.InterpolationFactor;

				this.oldValue2 = (decimal)imf.InterpolationFactor;

				infoSecondaryCaption.Text = imf.FactorCaption;
			}
			else if (!(emf.Measures[0] is EpvMeasureField))
			{
				this.infoSecondaryCaption.Visible = false;
				this.inputValue2.Visible = false;
			}

			// Set last so the ValueChanged events raised by the assignments above are ignored.
			this.initialized = true;
		}

		private void actionOk_Click(object sender, EventArgs e)
		{
			if (!this.initialized)
			{
				return;
			}

			if (imf != null)
			{	
				imf.InterpolationFactor = (float)inputValue2.Value;
			}
			
			// Converts the percentage back to a fraction: 5.00 becomes 0.05.
			emf.DiscountRate = inputValue.Value / 100;

			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		private void infoValue_ValueChanged(object sender, EventArgs e)
		{
			if (!this.initialized)
			{
				return;
			}
			
			emf.DiscountRate = inputValue.Value / 100;
		}

		private void inputValue2_ValueChanged(object sender, EventArgs e)
		{
			if (!this.initialized)
			{
				return;
			}
			
			if (imf != null)				
			{			
				imf.InterpolationFactor = (float) inputValue2.Value;

				// Writes the rate again after the factor changes.
				emf.DiscountRate = inputValue.Value / 100;
			}
		}

		private void actionCancel_Click(object sender, EventArgs e)
		{
			if (!this.initialized)
			{
				return;
			}

			emf.DiscountRate = oldValue;

			if (imf != null)				
			{		
				imf.InterpolationFactor = (float) oldValue2;
			}

			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Any way of closing other than Ok puts back the values captured on open.
			if (!e.Cancel && this.initialized && this.DialogResult != DialogResult.OK)
			{
				emf.DiscountRate = oldValue;
				if (imf != null)
				{
					imf.InterpolationFactor = (float) oldValue2;
				}
			}
		}

		/// <summary>
		/// Shared by both numeric boxes, so Enter in either one acts like Ok.
		/// </summary>
		private void inputValue_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				e.Handled = true;
				this.actionOk_Click(null, null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.infoValueCaption = new Label();
			this.inputValue = new NumericUpDown();
			this.actionOk = new Button();
			this.actionCancel = new Button();
			this.inputValue2 = new NumericUpDown();
			this.infoSecondaryCaption = new Label();
			((System.ComponentModel.ISupportInitialize)(this.inputValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.inputValue2)).BeginInit();
			this.SuspendLayout();
			// 
			// infoValueCaption
			// 
			this.infoValueCaption.AutoSize = true;
			this.infoValueCaption.Location = new Point(12, 14);
			this.infoValueCaption.Name = "infoValueCaption";
			this.infoValueCaption.Size = new Size(97, 13);
			this.infoValueCaption.TabIndex = 0;
			this.infoValueCaption.Text = "Interpolation value:";
			// 
			// inputValue
			// 
			this.inputValue.Location = new Point(125, 12);
			this.inputValue.Name = "inputValue";
			this.inputValue.RightToLeft = RightToLeft.No;
			this.inputValue.Size = new Size(85, 20);
			this.inputValue.TabIndex = 1;
			this.inputValue.TextAlign = HorizontalAlignment.Right;
			this.inputValue.ValueChanged += new EventHandler(this.infoValue_ValueChanged);
			this.inputValue.KeyDown += new KeyEventHandler(this.inputValue_KeyDown);
			// 
			// actionOk
			// 
			this.actionOk.Location = new Point(135, 67);
			this.actionOk.Name = "actionOk";
			this.actionOk.Size = new Size(75, 24);
			this.actionOk.TabIndex = 2;
			this.actionOk.Text = "Ok";
			this.actionOk.UseVisualStyleBackColor = true;
			this.actionOk.Click += new EventHandler(this.actionOk_Click);
			// 
			// actionCancel
			// 
			this.actionCancel.Location = new Point(54, 67);
			this.actionCancel.Name = "actionCancel";
			this.actionCancel.Size = new Size(75, 24);
			this.actionCancel.TabIndex = 3;
			this.actionCancel.Text = "Cancel";
			this.actionCancel.UseVisualStyleBackColor = true;
			this.actionCancel.Click += new EventHandler(this.actionCancel_Click);
			// 
			// inputValue2
			// 
			this.inputValue2.Location = new Point(125, 38);
			this.inputValue2.Name = "inputValue2";
			this.inputValue2.RightToLeft = RightToLeft.No;
			this.inputValue2.Size = new Size(85, 20);
			this.inputValue2.TabIndex = 5;
			this.inputValue2.TextAlign = HorizontalAlignment.Right;
			this.inputValue2.ValueChanged += new EventHandler(this.inputValue2_ValueChanged);
			this.inputValue2.KeyDown += new KeyEventHandler(this.inputValue_KeyDown);
			// 
			// infoSecondaryCaption
			// 
			this.infoSecondaryCaption.AutoSize = true;
			this.infoSecondaryCaption.Location = new Point(12, 40);
			this.infoSecondaryCaption.Name = "infoSecondaryCaption";
			this.infoSecondaryCaption.Size = new Size(97, 13);
			this.infoSecondaryCaption.TabIndex = 4;
			this.infoSecondaryCaption.Text = "Interpolation value:";
			// 
			// EpvDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(222, 97);
			this.Controls.Add(this.inputValue2);
			this.Controls.Add(this.infoSecondaryCaption);
			this.Controls.Add(this.actionCancel);
			this.Controls.Add(this.actionOk);
			this.Controls.Add(this.inputValue);
			this.Controls.Add(this.infoValueCaption);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "EpvDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Interpolation value";
			((System.ComponentModel.ISupportInitialize)(this.inputValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.inputValue2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
