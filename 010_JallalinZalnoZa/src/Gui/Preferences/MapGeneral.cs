/*
 * Preference page that mirrors the map tag and tooltip settings of the active tab's map
 * configuration. The constructor copies the cube version, date stamp and tooltip decimal values
 * into the controls. After that, each control's change handler writes its new value straight back
 * to the configuration. The active flag keeps the constructor's own assignments from being written
 * back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public class MapGeneral : UserControl
    {
        /// <summary>
        /// Stays false while the constructor fills the controls, so the change events fired by
        /// those assignments do not echo values back into the configuration.
        /// </summary>
        bool active;
        private System.ComponentModel.IContainer components;
        private Label lblHeader;
        private GroupBox groupBox1;
        private CheckBox drawLicenseName;
        private CheckBox drawCubeVersion;
        private CheckBox drawDateStamp;
        private GroupBox tooltipGroupBox;
        private Label decimalsLabel;
        private NumericUpDown decimalsNumericUpDown;
        public MapGeneral()
        {
            InitializeComponent();
            drawCubeVersion.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawCubeVersion;
            drawDateStamp.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawDateStamp;
            // The value must lie between 0 and 6 (the designer Maximum is 6 and the Minimum is
            // left at 0); NumericUpDown throws ArgumentOutOfRangeException for anything outside
            // that range.
            decimalsNumericUpDown.Value = TabPanel.MainInstance.ActiveTab.MapConfiguration.TooltipDecimals;
            // Set last, so the three assignments above, which raise CheckedChanged and
            // ValueChanged, are ignored by the handlers.
            active = true;
        }

        private void drawCubeVersion_CheckedChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawCubeVersion = drawCubeVersion.Checked;
        }

        private void drawDateStamp_CheckedChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawDateStamp = drawDateStamp.Checked;
        }

        private void drawLicenseName_CheckedChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.MapConfiguration.DrawLicenseName = drawLicenseName.Checked;
        }

        private void decimalsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (active)
                TabPanel.MainInstance.ActiveTab.MapConfiguration.TooltipDecimals = (int)decimalsNumericUpDown.Value;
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
            this.lblHeader = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.drawLicenseName = new System.Windows.Forms.CheckBox();
            this.drawCubeVersion = new System.Windows.Forms.CheckBox();
            this.drawDateStamp = new System.Windows.Forms.CheckBox();
            this.tooltipGroupBox = new System.Windows.Forms.GroupBox();
            this.decimalsLabel = new System.Windows.Forms.Label();
            this.decimalsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.groupBox1.SuspendLayout();
            this.tooltipGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decimalsNumericUpDown)).BeginInit();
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
            this.groupBox1.Controls.Add(this.drawLicenseName);
            this.groupBox1.Controls.Add(this.drawCubeVersion);
            this.groupBox1.Controls.Add(this.drawDateStamp);
            this.groupBox1.Location = new System.Drawing.Point(17, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(269, 94);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tags";
            // 
            // drawLicenseName
            // 
            this.drawLicenseName.AutoSize = true;
            this.drawLicenseName.Location = new System.Drawing.Point(6, 68);
            this.drawLicenseName.Name = "drawLicenseName";
            this.drawLicenseName.Size = new System.Drawing.Size(105, 17);
            this.drawLicenseName.TabIndex = 33;
            this.drawLicenseName.Text = "Show user name";
            this.drawLicenseName.UseVisualStyleBackColor = true;
            this.drawLicenseName.CheckedChanged += new System.EventHandler(this.drawLicenseName_CheckedChanged);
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
            this.tooltipGroupBox.Controls.Add(this.decimalsLabel);
            this.tooltipGroupBox.Controls.Add(this.decimalsNumericUpDown);
            this.tooltipGroupBox.Location = new System.Drawing.Point(17, 133);
            this.tooltipGroupBox.Name = "tooltipGroupBox";
            this.tooltipGroupBox.Size = new System.Drawing.Size(269, 58);
            this.tooltipGroupBox.TabIndex = 35;
            this.tooltipGroupBox.TabStop = false;
            this.tooltipGroupBox.Text = "Tooltip";
            // 
            // decimalsLabel
            // 
            this.decimalsLabel.AutoSize = true;
            this.decimalsLabel.Location = new System.Drawing.Point(6, 25);
            this.decimalsLabel.Name = "decimalsLabel";
            this.decimalsLabel.Size = new System.Drawing.Size(53, 13);
            this.decimalsLabel.TabIndex = 52;
            this.decimalsLabel.Text = "Decimals:";
            // 
            // decimalsNumericUpDown
            // 
            this.decimalsNumericUpDown.Location = new System.Drawing.Point(65, 23);
            this.decimalsNumericUpDown.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.decimalsNumericUpDown.Name = "decimalsNumericUpDown";
            this.decimalsNumericUpDown.Size = new System.Drawing.Size(51, 20);
            this.decimalsNumericUpDown.TabIndex = 51;
            this.decimalsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.decimalsNumericUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.decimalsNumericUpDown.ValueChanged += new System.EventHandler(this.decimalsNumericUpDown_ValueChanged);
            // 
            // MapGeneral
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tooltipGroupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblHeader);
            this.Name = "MapGeneral";
            this.Size = new System.Drawing.Size(307, 320);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tooltipGroupBox.ResumeLayout(false);
            this.tooltipGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decimalsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
