/*
 * Lets the user change an InterpolatedMeasureField's interpolation factor with a spin box, and
 * writes each change to the field at once so it can be previewed. The factor read on open is kept.
 * Ok keeps the current value, while Cancel or any other way of closing writes the kept factor
 * back. The initialized flag stops the handlers from writing to the field while the constructor is
 * still setting up the control.
 */
using Jallalin.ZalnoZa.Datastructure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    internal class InterpolationDialog : Form
    {
        /// <summary>
        /// Factor read when the dialog opened; it is written back on Cancel and on any close that
        /// is not Ok.
        /// </summary>
        private float oldValue;
        private InterpolatedMeasureField imf;
        /// <summary>
        /// Set as the constructor's last step; until then the handlers return early, so setting up
        /// the spin box pushes nothing into the field.
        /// </summary>
        private bool initialized;

        private IContainer components;
        private Label infoValueCaption;
        private NumericUpDown infoValue;
        private Button actionOk;
        private Button actionCancel;

        public InterpolationDialog(InterpolatedMeasureField imf)
        {
            this.imf = imf;
            this.InitializeComponent();

            this.oldValue = imf.InterpolationFactor;

            // Range and step come from the field. They are set before Value because NumericUpDown
            // throws if Value lies outside Minimum..Maximum.
            this.infoValue.Minimum = (decimal)imf.FactorMin;
            this.infoValue.Maximum = (decimal)imf.FactorMax;
            this.infoValue.Increment = (decimal)imf.FactorGranularity;
            this.infoValue.Value = (decimal)imf.InterpolationFactor;
            this.infoValueCaption.Text = imf.FactorCaption;
            // A fractional step such as 0.25 would not show with zero decimal places, so two are
            // used; a step of 1 or more keeps whole numbers.
            if (this.infoValue.Increment < 1)
            {
                this.infoValue.DecimalPlaces = 2;
            }

            this.Text = imf.Caption;
            this.initialized = true;
        }

        private void actionOk_Click(object sender, EventArgs e)
        {
            if (!this.initialized) return;
            this.imf.InterpolationFactor = (float)this.infoValue.Value;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Live preview: each spin change goes straight into the field, and Cancel or closing
        /// undoes it.
        /// </summary>
        private void infoValue_ValueChanged(object sender, EventArgs e)
        {
            if (!this.initialized) return;
            this.imf.InterpolationFactor = (float)this.infoValue.Value;
        }

        private void actionCancel_Click(object sender, EventArgs e)
        {
            if (!this.initialized) return;
            this.imf.InterpolationFactor = this.oldValue;

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Any way of closing other than Ok puts back the factor captured on open.
            if (!e.Cancel && this.initialized && this.DialogResult != DialogResult.OK)
            {
                this.imf.InterpolationFactor = this.oldValue;
            }
        }

        private void infoValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the spin box acts like the Ok button; Handled keeps the key from being
            // processed further.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                this.actionOk_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.infoValueCaption = new Label();
            this.infoValue = new NumericUpDown();
            this.actionOk = new Button();
            this.actionCancel = new Button();
            ((ISupportInitialize)this.infoValue).BeginInit();
            this.SuspendLayout();

            this.infoValueCaption.AutoSize = true;
            this.infoValueCaption.Location = new Point(12, 14);
            this.infoValueCaption.Name = "infoValueCaption";
            this.infoValueCaption.Size = new Size(97, 13);
            this.infoValueCaption.TabIndex = 0;
            this.infoValueCaption.Text = "Interpolation value:";

            this.infoValue.Location = new Point(125, 12);
            this.infoValue.Name = "infoValue";
            this.infoValue.RightToLeft = RightToLeft.No;
            this.infoValue.Size = new Size(85, 20);
            this.infoValue.TabIndex = 1;
            this.infoValue.TextAlign = HorizontalAlignment.Right;
            this.infoValue.ValueChanged += new EventHandler(this.infoValue_ValueChanged);
            this.infoValue.KeyDown += new KeyEventHandler(this.infoValue_KeyDown);

            this.actionOk.Location = new Point(135, 39);
            this.actionOk.Name = "actionOk";
            this.actionOk.Size = new Size(75, 23);
            this.actionOk.TabIndex = 2;
            this.actionOk.Text = "Ok";
            this.actionOk.UseVisualStyleBackColor = true;
            this.actionOk.Click += new EventHandler(this.actionOk_Click);

            this.actionCancel.Location = new Point(54, 39);
            this.actionCancel.Name = "actionCancel";
            this.actionCancel.Size = new Size(75, 23);
            this.actionCancel.TabIndex = 3;
            this.actionCancel.Text = "Cancel";
            this.actionCancel.UseVisualStyleBackColor = true;
            this.actionCancel.Click += new EventHandler(this.actionCancel_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(222, 74);
            this.Controls.Add(this.actionCancel);
            this.Controls.Add(this.actionOk);
            this.Controls.Add(this.infoValue);
            this.Controls.Add(this.infoValueCaption);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "InterpolationDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Interpolation value";
            ((ISupportInitialize)this.infoValue).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
