/*
 * Shows a modal WinForms dialog where the user turns on a custom circle radius and enters it, with
 * the unit label taken from the measurement system. Show is an instance method that builds a
 * second form in the static MsgBox, preloads it, blocks in ShowDialog, and then copies that form's
 * Radius and IsDefineRadiusChecked back onto the calling instance. The button handlers store the
 * outcome in the static Result, which Show returns. Result keeps its value between calls.
 */
using WelleLia.CubeBrowser.Data.Map;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelleLia.ArcGISMap.UI
{
    public class CircleRadiusInputMessageBox : Form
    {
        public static DialogResult Result = DialogResult.Ignore;
        public static CircleRadiusInputMessageBox MsgBox;
        public decimal Radius;
        public bool IsDefineRadiusChecked;

        private IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private Label lblInput;
        private NumericUpDown numInput;
        private Label lblMetricSymbol;
        private CheckBox cbDefineRadius;

        public DialogResult Show(EMeasurementSystem measurementSystem, bool _isDefineRadiusChecked, decimal _radius)
        {
            MsgBox = new CircleRadiusInputMessageBox
            {
                FormBorderStyle = FormBorderStyle.FixedSingle
            };
            // Any other measurement system keeps the designer default "km".
            switch(measurementSystem)
            {
                case EMeasurementSystem.Metric:
                    MsgBox.lblMetricSymbol.Text = "km";
                    break;
                case EMeasurementSystem.Us:
                    MsgBox.lblMetricSymbol.Text = "mi";
                    break;
            }
            // NumericUpDown throws when the value is outside its range of 0 to 40000.
            MsgBox.numInput.Value = _radius;
            // Changing Checked fires cbDefineRadius_CheckedChanged, which enables the input box
            // and records the flag on MsgBox.
            MsgBox.cbDefineRadius.Checked = _isDefineRadiusChecked;

            MsgBox.ShowDialog();

            // Only Ok writes Radius, so after Cancel the caller receives the fresh form's default
            // of 0.
            Radius = MsgBox.Radius;
            IsDefineRadiusChecked = MsgBox.IsDefineRadiusChecked;

            return Result;

        }

        public CircleRadiusInputMessageBox()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Result = DialogResult.Cancel;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Result = DialogResult.OK;
            Radius = numInput.Value;
            Close();
        }

        private void cbDefineRadius_CheckedChanged(object sender, EventArgs e)
        {
            numInput.Enabled = cbDefineRadius.Checked;
            IsDefineRadiusChecked = cbDefineRadius.Checked;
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
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.lblInput = new Label();
            this.numInput = new NumericUpDown();
            this.lblMetricSymbol = new Label();
            this.cbDefineRadius = new CheckBox();
            ((ISupportInitialize)this.numInput).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(132, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(36, 76);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(90, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // lblInput
            // 
            this.lblInput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblInput.AutoSize = true;
            this.lblInput.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInput.Location = new Point(12, 32);
            this.lblInput.Name = "lblInput";
            this.lblInput.Size = new Size(78, 15);
            this.lblInput.TabIndex = 1;
            this.lblInput.Text = "Circle radius:";
            // 
            // numInput
            // 
            this.numInput.Enabled = false;
            this.numInput.Location = new Point(12, 50);
            this.numInput.Maximum = new decimal(new int[] { 40000, 0, 0, 0 });
            this.numInput.Name = "numInput";
            this.numInput.Size = new Size(120, 20);
            this.numInput.TabIndex = 4;
            // 
            // lblMetricSymbol
            // 
            this.lblMetricSymbol.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblMetricSymbol.AutoSize = true;
            this.lblMetricSymbol.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMetricSymbol.Location = new Point(138, 50);
            this.lblMetricSymbol.Name = "lblMetricSymbol";
            this.lblMetricSymbol.Size = new Size(24, 15);
            this.lblMetricSymbol.TabIndex = 5;
            this.lblMetricSymbol.Text = "km";
            // 
            // cbDefineRadius
            // 
            this.cbDefineRadius.AutoSize = true;
            this.cbDefineRadius.Location = new Point(10, 12);
            this.cbDefineRadius.Name = "cbDefineRadius";
            this.cbDefineRadius.Size = new Size(93, 17);
            this.cbDefineRadius.TabIndex = 6;
            this.cbDefineRadius.Text = "Define Radius";
            this.cbDefineRadius.UseVisualStyleBackColor = true;
            this.cbDefineRadius.CheckedChanged += new EventHandler(this.cbDefineRadius_CheckedChanged);
            // 
            // CircleRadiusInputMessageBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(234, 111);
            this.ControlBox = false;
            this.Controls.Add(this.cbDefineRadius);
            this.Controls.Add(this.lblMetricSymbol);
            this.Controls.Add(this.numInput);
            this.Controls.Add(this.lblInput);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new Size(250, 150);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(250, 150);
            this.Name = "CircleRadiusInputMessageBox";
            this.Text = "Selection tool parameters";
            ((ISupportInitialize)this.numInput).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
