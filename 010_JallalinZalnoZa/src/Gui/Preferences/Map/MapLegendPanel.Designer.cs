#region Using Statements

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    public partial class MapLegendPanel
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
            this.chkShowChartSplitLegend = new System.Windows.Forms.CheckBox();
            this.grpSize = new System.Windows.Forms.GroupBox();
            this.patternSizeLabel = new System.Windows.Forms.Label();
            this.patternSize = new System.Windows.Forms.TrackBar();
            this.chkInvertSplitItemsLegend = new System.Windows.Forms.CheckBox();
            this.chkClipText = new System.Windows.Forms.CheckBox();
            this.chkShowTop = new System.Windows.Forms.CheckBox();
            this.spinnerTop = new System.Windows.Forms.NumericUpDown();
            this.chkShowChartSizeLegend = new System.Windows.Forms.CheckBox();
            this.chkInvertSizeItemsLegend = new System.Windows.Forms.CheckBox();
            this.grpSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patternSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerTop)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(63, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Legend";
            // 
            // chkShowChartSplitLegend
            // 
            this.chkShowChartSplitLegend.AutoSize = true;
            this.chkShowChartSplitLegend.Location = new System.Drawing.Point(17, 45);
            this.chkShowChartSplitLegend.Name = "chkShowChartSplitLegend";
            this.chkShowChartSplitLegend.Size = new System.Drawing.Size(136, 17);
            this.chkShowChartSplitLegend.TabIndex = 1;
            this.chkShowChartSplitLegend.Text = "Show chart split legend";
            this.chkShowChartSplitLegend.UseVisualStyleBackColor = true;
            this.chkShowChartSplitLegend.CheckedChanged += new System.EventHandler(this.chkShowChartSplitLegend_CheckedChanged);
            // 
            // grpSize
            // 
            this.grpSize.Controls.Add(this.patternSizeLabel);
            this.grpSize.Controls.Add(this.patternSize);
            this.grpSize.Enabled = false;
            this.grpSize.Location = new System.Drawing.Point(17, 185);
            this.grpSize.Name = "grpSize";
            this.grpSize.Size = new System.Drawing.Size(266, 49);
            this.grpSize.TabIndex = 8;
            this.grpSize.TabStop = false;
            this.grpSize.Text = "Pattern size";
            // 
            // patternSizeLabel
            // 
            this.patternSizeLabel.AutoSize = true;
            this.patternSizeLabel.Location = new System.Drawing.Point(12, 24);
            this.patternSizeLabel.Name = "patternSizeLabel";
            this.patternSizeLabel.Size = new System.Drawing.Size(13, 13);
            this.patternSizeLabel.TabIndex = 9;
            this.patternSizeLabel.Text = "1";
            // 
            // patternSize
            // 
            this.patternSize.AutoSize = false;
            this.patternSize.LargeChange = 1;
            this.patternSize.Location = new System.Drawing.Point(31, 19);
            this.patternSize.Maximum = 8;
            this.patternSize.Minimum = 2;
            this.patternSize.Name = "patternSize";
            this.patternSize.Size = new System.Drawing.Size(225, 24);
            this.patternSize.TabIndex = 0;
            this.patternSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.patternSize.Value = 2;
            this.patternSize.Scroll += new System.EventHandler(this.patternSize_Scroll);
            // 
            // chkInvertSplitItemsLegend
            // 
            this.chkInvertSplitItemsLegend.AutoSize = true;
            this.chkInvertSplitItemsLegend.Location = new System.Drawing.Point(17, 91);
            this.chkInvertSplitItemsLegend.Name = "chkInvertSplitItemsLegend";
            this.chkInvertSplitItemsLegend.Size = new System.Drawing.Size(202, 17);
            this.chkInvertSplitItemsLegend.TabIndex = 9;
            this.chkInvertSplitItemsLegend.Text = "Invert order of chart split legend items";
            this.chkInvertSplitItemsLegend.UseVisualStyleBackColor = true;
            this.chkInvertSplitItemsLegend.CheckedChanged += new System.EventHandler(this.invertedSorting_CheckedChanged);
            // 
            // chkClipText
            // 
            this.chkClipText.AutoSize = true;
            this.chkClipText.Enabled = false;
            this.chkClipText.Location = new System.Drawing.Point(17, 136);
            this.chkClipText.Name = "chkClipText";
            this.chkClipText.Size = new System.Drawing.Size(63, 17);
            this.chkClipText.TabIndex = 10;
            this.chkClipText.Text = "Clip text";
            this.chkClipText.UseVisualStyleBackColor = true;
            this.chkClipText.CheckedChanged += new System.EventHandler(this.clipText_CheckedChanged);
            // 
            // chkShowTop
            // 
            this.chkShowTop.AutoSize = true;
            this.chkShowTop.Location = new System.Drawing.Point(17, 159);
            this.chkShowTop.Name = "chkShowTop";
            this.chkShowTop.Size = new System.Drawing.Size(71, 17);
            this.chkShowTop.TabIndex = 11;
            this.chkShowTop.Text = "Show top";
            this.chkShowTop.UseVisualStyleBackColor = true;
            this.chkShowTop.CheckedChanged += new System.EventHandler(this.chkTop_CheckedChanged);
            // 
            // spinnerTop
            // 
            this.spinnerTop.Enabled = false;
            this.spinnerTop.Location = new System.Drawing.Point(103, 158);
            this.spinnerTop.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinnerTop.Name = "spinnerTop";
            this.spinnerTop.Size = new System.Drawing.Size(47, 20);
            this.spinnerTop.TabIndex = 12;
            this.spinnerTop.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinnerTop.ValueChanged += new System.EventHandler(this.spinnerTop_ValueChanged);
            // 
            // chkShowChartSizeLegend
            // 
            this.chkShowChartSizeLegend.AutoSize = true;
            this.chkShowChartSizeLegend.Location = new System.Drawing.Point(17, 68);
            this.chkShowChartSizeLegend.Name = "chkShowChartSizeLegend";
            this.chkShowChartSizeLegend.Size = new System.Drawing.Size(136, 17);
            this.chkShowChartSizeLegend.TabIndex = 15;
            this.chkShowChartSizeLegend.Text = "Show chart size legend";
            this.chkShowChartSizeLegend.UseVisualStyleBackColor = true;
            this.chkShowChartSizeLegend.CheckedChanged += new System.EventHandler(this.chkShowChartSizeLegend_CheckedChanged);
            // 
            // chkInvertSizeItemsLegend
            // 
            this.chkInvertSizeItemsLegend.AutoSize = true;
            this.chkInvertSizeItemsLegend.Location = new System.Drawing.Point(17, 113);
            this.chkInvertSizeItemsLegend.Name = "chkInvertSizeItemsLegend";
            this.chkInvertSizeItemsLegend.Size = new System.Drawing.Size(202, 17);
            this.chkInvertSizeItemsLegend.TabIndex = 16;
            this.chkInvertSizeItemsLegend.Text = "Invert order of chart size legend items";
            this.chkInvertSizeItemsLegend.UseVisualStyleBackColor = true;
            this.chkInvertSizeItemsLegend.CheckedChanged += new System.EventHandler(this.chkInvertSizeItemsLegend_CheckedChanged);
            // 
            // MapLegendPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkInvertSizeItemsLegend);
            this.Controls.Add(this.chkShowChartSizeLegend);
            this.Controls.Add(this.spinnerTop);
            this.Controls.Add(this.chkShowTop);
            this.Controls.Add(this.chkClipText);
            this.Controls.Add(this.chkInvertSplitItemsLegend);
            this.Controls.Add(this.grpSize);
            this.Controls.Add(this.chkShowChartSplitLegend);
            this.Controls.Add(this.lblHeader);
            this.Name = "MapLegendPanel";
            this.Size = new System.Drawing.Size(302, 241);
            this.grpSize.ResumeLayout(false);
            this.grpSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patternSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerTop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Component designer variables
        private Label lblHeader;
        private CheckBox chkShowChartSplitLegend;
        private GroupBox grpSize;
        private Label patternSizeLabel;
        private TrackBar patternSize;
        private CheckBox chkInvertSplitItemsLegend;
        private CheckBox chkClipText;
        private CheckBox chkShowTop;
        private NumericUpDown spinnerTop;
        private CheckBox chkShowChartSizeLegend;
        private CheckBox chkInvertSizeItemsLegend;
        #endregion
    }
}
