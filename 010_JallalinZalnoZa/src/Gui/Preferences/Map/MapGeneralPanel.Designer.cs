#region Using Statements

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    public partial class MapGeneralPanel
    {
        #region Components
        private IContainer components;
        #endregion

        #region Component designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.drawUsername = new System.Windows.Forms.CheckBox();
            this.drawCubeVersion = new System.Windows.Forms.CheckBox();
            this.drawDateStamp = new System.Windows.Forms.CheckBox();
            this.tooltipGroupBox = new System.Windows.Forms.GroupBox();
            this.tooltipDecimalsLabel = new System.Windows.Forms.Label();
            this.tooltipDecimalsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.unitsGroupBox = new System.Windows.Forms.GroupBox();
            this.rdoImperial = new System.Windows.Forms.RadioButton();
            this.rdoMetric = new System.Windows.Forms.RadioButton();
            this.unitDecimalsLabel = new System.Windows.Forms.Label();
            this.unitDecimalsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox1.SuspendLayout();
            this.tooltipGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tooltipDecimalsNumericUpDown)).BeginInit();
            this.unitsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unitDecimalsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(49, 20);
            this.lblHeader.TabIndex = 29;
            this.lblHeader.Text = "Other";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.drawUsername);
            this.groupBox1.Controls.Add(this.drawCubeVersion);
            this.groupBox1.Controls.Add(this.drawDateStamp);
            this.groupBox1.Location = new System.Drawing.Point(17, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(269, 94);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tags";
            // 
            // drawUsername
            // 
            this.drawUsername.AutoSize = true;
            this.drawUsername.Location = new System.Drawing.Point(6, 68);
            this.drawUsername.Name = "drawUsername";
            this.drawUsername.Size = new System.Drawing.Size(105, 17);
            this.drawUsername.TabIndex = 33;
            this.drawUsername.Text = "Show user name";
            this.drawUsername.UseVisualStyleBackColor = true;
            this.drawUsername.CheckedChanged += new System.EventHandler(this.drawUsername_CheckedChanged);
            // 
            // drawCubeVersion
            // 
            this.drawCubeVersion.AutoSize = true;
            this.drawCubeVersion.Location = new System.Drawing.Point(6, 22);
            this.drawCubeVersion.Name = "drawCubeVersion";
            this.drawCubeVersion.Size = new System.Drawing.Size(117, 17);
            this.drawCubeVersion.TabIndex = 31;
            this.drawCubeVersion.Text = "Show cube version";
            this.drawCubeVersion.UseVisualStyleBackColor = true;
            this.drawCubeVersion.CheckedChanged += new System.EventHandler(this.drawCubeVersion_CheckedChanged);
            // 
            // drawDateStamp
            // 
            this.drawDateStamp.AutoSize = true;
            this.drawDateStamp.Location = new System.Drawing.Point(6, 45);
            this.drawDateStamp.Name = "drawDateStamp";
            this.drawDateStamp.Size = new System.Drawing.Size(108, 17);
            this.drawDateStamp.TabIndex = 32;
            this.drawDateStamp.Text = "Show date stamp";
            this.drawDateStamp.UseVisualStyleBackColor = true;
            this.drawDateStamp.CheckedChanged += new System.EventHandler(this.drawDateStamp_CheckedChanged);
            // 
            // tooltipGroupBox
            // 
            this.tooltipGroupBox.Controls.Add(this.tooltipDecimalsLabel);
            this.tooltipGroupBox.Controls.Add(this.tooltipDecimalsNumericUpDown);
            this.tooltipGroupBox.Location = new System.Drawing.Point(17, 133);
            this.tooltipGroupBox.Name = "tooltipGroupBox";
            this.tooltipGroupBox.Size = new System.Drawing.Size(269, 58);
            this.tooltipGroupBox.TabIndex = 35;
            this.tooltipGroupBox.TabStop = false;
            this.tooltipGroupBox.Text = "Tooltip";
            // 
            // tooltipDecimalsLabel
            // 
            this.tooltipDecimalsLabel.AutoSize = true;
            this.tooltipDecimalsLabel.Location = new System.Drawing.Point(6, 25);
            this.tooltipDecimalsLabel.Name = "tooltipDecimalsLabel";
            this.tooltipDecimalsLabel.Size = new System.Drawing.Size(53, 13);
            this.tooltipDecimalsLabel.TabIndex = 52;
            this.tooltipDecimalsLabel.Text = "Decimals:";
            // 
            // tooltipDecimalsNumericUpDown
            // 
            this.tooltipDecimalsNumericUpDown.Location = new System.Drawing.Point(65, 23);
            this.tooltipDecimalsNumericUpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.tooltipDecimalsNumericUpDown.Name = "tooltipDecimalsNumericUpDown";
            this.tooltipDecimalsNumericUpDown.Size = new System.Drawing.Size(51, 20);
            this.tooltipDecimalsNumericUpDown.TabIndex = 51;
            this.tooltipDecimalsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tooltipDecimalsNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.tooltipDecimalsNumericUpDown.ValueChanged += new System.EventHandler(this.decimalsNumericUpDown_ValueChanged);
            // 
            // unitsGroupBox
            // 
            this.unitsGroupBox.Controls.Add(this.unitDecimalsLabel);
            this.unitsGroupBox.Controls.Add(this.unitDecimalsNumericUpDown);
            this.unitsGroupBox.Controls.Add(this.rdoImperial);
            this.unitsGroupBox.Controls.Add(this.rdoMetric);
            this.unitsGroupBox.Location = new System.Drawing.Point(17, 197);
            this.unitsGroupBox.Name = "unitsGroupBox";
            this.unitsGroupBox.Size = new System.Drawing.Size(269, 91);
            this.unitsGroupBox.TabIndex = 36;
            this.unitsGroupBox.TabStop = false;
            this.unitsGroupBox.Text = "Measurement system";
            // 
            // rdoImperial
            // 
            this.rdoImperial.AutoSize = true;
            this.rdoImperial.Location = new System.Drawing.Point(69, 29);
            this.rdoImperial.Name = "rdoImperial";
            this.rdoImperial.Size = new System.Drawing.Size(61, 17);
            this.rdoImperial.TabIndex = 54;
            this.rdoImperial.TabStop = true;
            this.rdoImperial.Text = "Imperial";
            this.rdoImperial.UseVisualStyleBackColor = true;
            this.rdoImperial.CheckedChanged += new System.EventHandler(this.rdoImperial_CheckedChanged);
            // 
            // rdoMetric
            // 
            this.rdoMetric.AutoSize = true;
            this.rdoMetric.Location = new System.Drawing.Point(9, 29);
            this.rdoMetric.Name = "rdoMetric";
            this.rdoMetric.Size = new System.Drawing.Size(54, 17);
            this.rdoMetric.TabIndex = 53;
            this.rdoMetric.TabStop = true;
            this.rdoMetric.Text = "Metric";
            this.rdoMetric.UseVisualStyleBackColor = true;
            this.rdoMetric.CheckedChanged += new System.EventHandler(this.rdoMetric_CheckedChanged);
            // 
            // unitDecimalsLabel
            // 
            this.unitDecimalsLabel.AutoSize = true;
            this.unitDecimalsLabel.Location = new System.Drawing.Point(6, 59);
            this.unitDecimalsLabel.Name = "unitDecimalsLabel";
            this.unitDecimalsLabel.Size = new System.Drawing.Size(53, 13);
            this.unitDecimalsLabel.TabIndex = 56;
            this.unitDecimalsLabel.Text = "Decimals:";
            // 
            // unitDecimalsNumericUpDown
            // 
            this.unitDecimalsNumericUpDown.Location = new System.Drawing.Point(65, 57);
            this.unitDecimalsNumericUpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.unitDecimalsNumericUpDown.Name = "unitDecimalsNumericUpDown";
            this.unitDecimalsNumericUpDown.Size = new System.Drawing.Size(51, 20);
            this.unitDecimalsNumericUpDown.TabIndex = 55;
            this.unitDecimalsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.unitDecimalsNumericUpDown.ValueChanged += new System.EventHandler(this.unitDecimalsNumericUpDown_ValueChanged);
            // 
            // MapGeneralPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.unitsGroupBox);
            this.Controls.Add(this.tooltipGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblHeader);
            this.Name = "MapGeneralPanel";
            this.Size = new System.Drawing.Size(307, 320);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tooltipGroupBox.ResumeLayout(false);
            this.tooltipGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tooltipDecimalsNumericUpDown)).EndInit();
            this.unitsGroupBox.ResumeLayout(false);
            this.unitsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.unitDecimalsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Component designer variables
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox drawUsername;
        private System.Windows.Forms.CheckBox drawCubeVersion;
        private System.Windows.Forms.CheckBox drawDateStamp;
        private System.Windows.Forms.GroupBox tooltipGroupBox;
        private System.Windows.Forms.Label tooltipDecimalsLabel;
        private System.Windows.Forms.NumericUpDown tooltipDecimalsNumericUpDown;
        private System.Windows.Forms.GroupBox unitsGroupBox;
        private System.Windows.Forms.RadioButton rdoImperial;
        private System.Windows.Forms.RadioButton rdoMetric;
        private System.Windows.Forms.Label unitDecimalsLabel;
        private System.Windows.Forms.NumericUpDown unitDecimalsNumericUpDown;
        #endregion
    }
}
