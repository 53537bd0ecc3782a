namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls
{
    partial class ChartStylePieOptions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbPie = new System.Windows.Forms.GroupBox();
            this.rdoSuperPie = new System.Windows.Forms.RadioButton();
            this.rdoPie = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pieChartGapSize = new System.Windows.Forms.TrackBar();
            this.pieChartDrawGap = new System.Windows.Forms.CheckBox();
            this.pieChartDynamicStart = new System.Windows.Forms.CheckBox();
            this.cbStartAt = new System.Windows.Forms.ComboBox();
            this.rbCW = new System.Windows.Forms.RadioButton();
            this.rbCCW = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.gbPie.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pieChartGapSize)).BeginInit();
            this.SuspendLayout();
            // 
            // gbPie
            // 
            this.gbPie.Controls.Add(this.rdoSuperPie);
            this.gbPie.Controls.Add(this.rdoPie);
            this.gbPie.Controls.Add(this.groupBox2);
            this.gbPie.Controls.Add(this.pieChartDynamicStart);
            this.gbPie.Location = new System.Drawing.Point(3, 76);
            this.gbPie.Name = "gbPie";
            this.gbPie.Size = new System.Drawing.Size(265, 167);
            this.gbPie.TabIndex = 46;
            this.gbPie.TabStop = false;
            this.gbPie.Text = "Options";
            // 
            // rdoSuperPie
            // 
            this.rdoSuperPie.AutoSize = true;
            this.rdoSuperPie.Location = new System.Drawing.Point(23, 41);
            this.rdoSuperPie.Name = "rdoSuperPie";
            this.rdoSuperPie.Size = new System.Drawing.Size(169, 17);
            this.rdoSuperPie.TabIndex = 4;
            this.rdoSuperPie.Text = "Width scaled to total of each x";
            this.rdoSuperPie.UseVisualStyleBackColor = true;
            this.rdoSuperPie.CheckedChanged += new System.EventHandler(this.rdoSuperPie_CheckedChanged);
            // 
            // rdoPie
            // 
            this.rdoPie.AutoSize = true;
            this.rdoPie.Checked = true;
            this.rdoPie.Location = new System.Drawing.Point(23, 18);
            this.rdoPie.Name = "rdoPie";
            this.rdoPie.Size = new System.Drawing.Size(116, 17);
            this.rdoPie.TabIndex = 3;
            this.rdoPie.TabStop = true;
            this.rdoPie.Text = "Same width for all x";
            this.rdoPie.UseVisualStyleBackColor = true;
            this.rdoPie.CheckedChanged += new System.EventHandler(this.rdoPie_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.pieChartGapSize);
            this.groupBox2.Controls.Add(this.pieChartDrawGap);
            this.groupBox2.Location = new System.Drawing.Point(6, 70);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(248, 87);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Gap";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 57);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(27, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Size";
            // 
            // pieChartGapSize
            // 
            this.pieChartGapSize.AutoSize = false;
            this.pieChartGapSize.LargeChange = 3;
            this.pieChartGapSize.Location = new System.Drawing.Point(44, 53);
            this.pieChartGapSize.Minimum = 1;
            this.pieChartGapSize.Name = "pieChartGapSize";
            this.pieChartGapSize.Size = new System.Drawing.Size(190, 28);
            this.pieChartGapSize.TabIndex = 2;
            this.pieChartGapSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.pieChartGapSize.Value = 5;
            this.pieChartGapSize.Scroll += new System.EventHandler(this.pieChartGapSize_Scroll);
            // 
            // pieChartDrawGap
            // 
            this.pieChartDrawGap.AutoSize = true;
            this.pieChartDrawGap.Location = new System.Drawing.Point(14, 19);
            this.pieChartDrawGap.Name = "pieChartDrawGap";
            this.pieChartDrawGap.Size = new System.Drawing.Size(72, 17);
            this.pieChartDrawGap.TabIndex = 1;
            this.pieChartDrawGap.Text = "Draw gap";
            this.pieChartDrawGap.UseVisualStyleBackColor = true;
            this.pieChartDrawGap.CheckedChanged += new System.EventHandler(this.pieChartDrawGap_CheckedChanged);
            // 
            // pieChartDynamicStart
            // 
            this.pieChartDynamicStart.AutoSize = true;
            this.pieChartDynamicStart.Location = new System.Drawing.Point(169, 18);
            this.pieChartDynamicStart.Name = "pieChartDynamicStart";
            this.pieChartDynamicStart.Size = new System.Drawing.Size(90, 17);
            this.pieChartDynamicStart.TabIndex = 0;
            this.pieChartDynamicStart.Text = "Dynamic start";
            this.pieChartDynamicStart.UseVisualStyleBackColor = true;
            this.pieChartDynamicStart.Visible = false;
            this.pieChartDynamicStart.CheckedChanged += new System.EventHandler(this.pieChartDynamicStart_CheckedChanged);
            // 
            // cbStartAt
            // 
            this.cbStartAt.FormattingEnabled = true;
            this.cbStartAt.Location = new System.Drawing.Point(117, 17);
            this.cbStartAt.Name = "cbStartAt";
            this.cbStartAt.Size = new System.Drawing.Size(140, 21);
            this.cbStartAt.TabIndex = 47;
            this.cbStartAt.SelectedIndexChanged += new System.EventHandler(this.cbStartAt_SelectedIndexChanged);
            // 
            // rbCW
            // 
            this.rbCW.AutoSize = true;
            this.rbCW.Location = new System.Drawing.Point(26, 53);
            this.rbCW.Name = "rbCW";
            this.rbCW.Size = new System.Drawing.Size(73, 17);
            this.rbCW.TabIndex = 48;
            this.rbCW.TabStop = true;
            this.rbCW.Text = "Clockwise";
            this.rbCW.UseVisualStyleBackColor = true;
            this.rbCW.CheckedChanged += new System.EventHandler(this.rbCW_CheckedChanged);
            // 
            // rbCCW
            // 
            this.rbCCW.AutoSize = true;
            this.rbCCW.Location = new System.Drawing.Point(117, 53);
            this.rbCCW.Name = "rbCCW";
            this.rbCCW.Size = new System.Drawing.Size(109, 17);
            this.rbCCW.TabIndex = 49;
            this.rbCCW.TabStop = true;
            this.rbCCW.Text = "Counterclockwise";
            this.rbCCW.UseVisualStyleBackColor = true;
            this.rbCCW.CheckedChanged += new System.EventHandler(this.rbCCW_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 13);
            this.label2.TabIndex = 50;
            this.label2.Text = "Start at:";
            // 
            // ChartStylePieOptions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rbCCW);
            this.Controls.Add(this.rbCW);
            this.Controls.Add(this.cbStartAt);
            this.Controls.Add(this.gbPie);
            this.Name = "ChartStylePieOptions";
            this.Size = new System.Drawing.Size(271, 252);
            this.gbPie.ResumeLayout(false);
            this.gbPie.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pieChartGapSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox gbPie;
        private System.Windows.Forms.RadioButton rdoSuperPie;
        private System.Windows.Forms.RadioButton rdoPie;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar pieChartGapSize;
        private System.Windows.Forms.CheckBox pieChartDrawGap;
        private System.Windows.Forms.CheckBox pieChartDynamicStart;
        private System.Windows.Forms.ComboBox cbStartAt;
        private System.Windows.Forms.RadioButton rbCW;
        private System.Windows.Forms.RadioButton rbCCW;
        private System.Windows.Forms.Label label2;
    }
}
