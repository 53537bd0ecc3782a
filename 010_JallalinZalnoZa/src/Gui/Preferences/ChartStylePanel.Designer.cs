namespace Jallalin.ZalnoZa.Gui.Preferences
{
    partial class ChartStylePanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lstChartType = new System.Windows.Forms.ListBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.chartStyleControlsManager1 = new Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls.ChartStyleControlsManager();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstChartType);
            this.groupBox1.Location = new System.Drawing.Point(17, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(263, 281);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chart type";
            // 
            // lstChartType
            // 
            this.lstChartType.FormattingEnabled = true;
            this.lstChartType.Location = new System.Drawing.Point(23, 33);
            this.lstChartType.Name = "lstChartType";
            this.lstChartType.Size = new System.Drawing.Size(210, 225);
            this.lstChartType.TabIndex = 0;
            this.lstChartType.SelectedIndexChanged += new System.EventHandler(this.lstChartType_SelectedIndexChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(84, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Chart style";
            // 
            // chartStyleControlsManager1
            // 
            this.chartStyleControlsManager1.Location = new System.Drawing.Point(13, 334);
            this.chartStyleControlsManager1.Name = "chartStyleControlsManager1";
            this.chartStyleControlsManager1.Size = new System.Drawing.Size(290, 215);
            this.chartStyleControlsManager1.TabIndex = 6;
            // 
            // ChartStylePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chartStyleControlsManager1);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.groupBox1);
            this.Name = "ChartStylePanel";
            this.Size = new System.Drawing.Size(310, 558);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.ListBox lstChartType;
        private Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls.ChartStyleControlsManager chartStyleControlsManager1;
    }
}
