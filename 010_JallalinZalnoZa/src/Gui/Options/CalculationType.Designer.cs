namespace Jallalin.ZalnoZa.Gui.Options
{
    partial class CalculationType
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbBlanksAs = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.infoMultilevel = new System.Windows.Forms.CheckBox();
            this.cbSlidingAvg = new System.Windows.Forms.CheckBox();
            this.infoSlidingAverage = new System.Windows.Forms.NumericUpDown();
            this.gbNormal = new System.Windows.Forms.GroupBox();
            this.cbNormalizeType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.onPointLabel = new System.Windows.Forms.Label();
            this.optionNormalPoint = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbValueItem = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkResetOnBlank = new System.Windows.Forms.CheckBox();
            this.chkRemoveLeading = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbCalculationType = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbCompositionMode = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoSlidingAverage)).BeginInit();
            this.gbNormal.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(95, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Calculations";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbBlanksAs);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.infoMultilevel);
            this.groupBox1.Location = new System.Drawing.Point(17, 329);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(268, 79);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chart options";
            // 
            // cbBlanksAs
            // 
            this.cbBlanksAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBlanksAs.FormattingEnabled = true;
            this.cbBlanksAs.Location = new System.Drawing.Point(71, 19);
            this.cbBlanksAs.Name = "cbBlanksAs";
            this.cbBlanksAs.Size = new System.Drawing.Size(191, 21);
            this.cbBlanksAs.TabIndex = 6;
            this.cbBlanksAs.SelectedIndexChanged += new System.EventHandler(this.cbBlanksAs_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(85, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Show blanks as:";
            // 
            // infoMultilevel
            // 
            this.infoMultilevel.AutoSize = true;
            this.infoMultilevel.Location = new System.Drawing.Point(9, 46);
            this.infoMultilevel.Name = "infoMultilevel";
            this.infoMultilevel.Size = new System.Drawing.Size(107, 17);
            this.infoMultilevel.TabIndex = 4;
            this.infoMultilevel.Text = "Split on multilevel";
            this.infoMultilevel.UseVisualStyleBackColor = true;
            this.infoMultilevel.CheckedChanged += new System.EventHandler(this.infoMultilevel_CheckedChanged);
            // 
            // cbSlidingAvg
            // 
            this.cbSlidingAvg.AutoSize = true;
            this.cbSlidingAvg.Location = new System.Drawing.Point(9, 19);
            this.cbSlidingAvg.Name = "cbSlidingAvg";
            this.cbSlidingAvg.Size = new System.Drawing.Size(99, 17);
            this.cbSlidingAvg.TabIndex = 7;
            this.cbSlidingAvg.Text = "Sliding average";
            this.cbSlidingAvg.UseVisualStyleBackColor = true;
            this.cbSlidingAvg.CheckedChanged += new System.EventHandler(this.cbSlidingAvg_CheckedChanged);
            // 
            // infoSlidingAverage
            // 
            this.infoSlidingAverage.Location = new System.Drawing.Point(114, 18);
            this.infoSlidingAverage.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.infoSlidingAverage.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.infoSlidingAverage.Name = "infoSlidingAverage";
            this.infoSlidingAverage.Size = new System.Drawing.Size(46, 20);
            this.infoSlidingAverage.TabIndex = 5;
            this.infoSlidingAverage.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.infoSlidingAverage.ValueChanged += new System.EventHandler(this.infoSlidingAverage_ValueChanged);
            // 
            // gbNormal
            // 
            this.gbNormal.Controls.Add(this.cbNormalizeType);
            this.gbNormal.Controls.Add(this.label4);
            this.gbNormal.Controls.Add(this.onPointLabel);
            this.gbNormal.Controls.Add(this.optionNormalPoint);
            this.gbNormal.Location = new System.Drawing.Point(17, 189);
            this.gbNormal.Name = "gbNormal";
            this.gbNormal.Size = new System.Drawing.Size(268, 77);
            this.gbNormal.TabIndex = 14;
            this.gbNormal.TabStop = false;
            this.gbNormal.Text = "Normalize";
            // 
            // cbNormalizeType
            // 
            this.cbNormalizeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNormalizeType.FormattingEnabled = true;
            this.cbNormalizeType.Location = new System.Drawing.Point(71, 19);
            this.cbNormalizeType.Name = "cbNormalizeType";
            this.cbNormalizeType.Size = new System.Drawing.Size(191, 21);
            this.cbNormalizeType.TabIndex = 13;
            this.cbNormalizeType.SelectedIndexChanged += new System.EventHandler(this.cbNormalizeType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(31, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Type";
            // 
            // onPointLabel
            // 
            this.onPointLabel.AutoSize = true;
            this.onPointLabel.Location = new System.Drawing.Point(74, 49);
            this.onPointLabel.Name = "onPointLabel";
            this.onPointLabel.Size = new System.Drawing.Size(31, 13);
            this.onPointLabel.TabIndex = 11;
            this.onPointLabel.Text = "Point";
            // 
            // optionNormalPoint
            // 
            this.optionNormalPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionNormalPoint.FormattingEnabled = true;
            this.optionNormalPoint.Location = new System.Drawing.Point(111, 46);
            this.optionNormalPoint.Name = "optionNormalPoint";
            this.optionNormalPoint.Size = new System.Drawing.Size(151, 21);
            this.optionNormalPoint.TabIndex = 10;
            this.optionNormalPoint.SelectedIndexChanged += new System.EventHandler(this.optionNormalPoint_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Value item";
            // 
            // cbValueItem
            // 
            this.cbValueItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueItem.FormattingEnabled = true;
            this.cbValueItem.Location = new System.Drawing.Point(88, 47);
            this.cbValueItem.Name = "cbValueItem";
            this.cbValueItem.Size = new System.Drawing.Size(191, 21);
            this.cbValueItem.TabIndex = 9;
            this.cbValueItem.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkResetOnBlank);
            this.groupBox2.Controls.Add(this.chkRemoveLeading);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cbCalculationType);
            this.groupBox2.Location = new System.Drawing.Point(17, 78);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(268, 105);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Calculations";
            // 
            // chkResetOnBlank
            // 
            this.chkResetOnBlank.AutoSize = true;
            this.chkResetOnBlank.Location = new System.Drawing.Point(71, 81);
            this.chkResetOnBlank.Name = "chkResetOnBlank";
            this.chkResetOnBlank.Size = new System.Drawing.Size(98, 17);
            this.chkResetOnBlank.TabIndex = 17;
            this.chkResetOnBlank.Text = "Reset on blank";
            this.chkResetOnBlank.UseVisualStyleBackColor = true;
            this.chkResetOnBlank.CheckedChanged += new System.EventHandler(this.chkResetOnBlank_CheckedChanged);
            // 
            // chkRemoveLeading
            // 
            this.chkRemoveLeading.AutoSize = true;
            this.chkRemoveLeading.Location = new System.Drawing.Point(71, 58);
            this.chkRemoveLeading.Name = "chkRemoveLeading";
            this.chkRemoveLeading.Size = new System.Drawing.Size(191, 17);
            this.chkRemoveLeading.TabIndex = 16;
            this.chkRemoveLeading.Text = "Remove leading and trailing blanks";
            this.chkRemoveLeading.UseVisualStyleBackColor = true;
            this.chkRemoveLeading.CheckedChanged += new System.EventHandler(this.chkRemoveLeading_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Type";
            // 
            // cbCalculationType
            // 
            this.cbCalculationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCalculationType.FormattingEnabled = true;
            this.cbCalculationType.Location = new System.Drawing.Point(71, 19);
            this.cbCalculationType.Name = "cbCalculationType";
            this.cbCalculationType.Size = new System.Drawing.Size(191, 21);
            this.cbCalculationType.TabIndex = 15;
            this.cbCalculationType.SelectedIndexChanged += new System.EventHandler(this.cbCalculationType_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cbSlidingAvg);
            this.groupBox3.Controls.Add(this.infoSlidingAverage);
            this.groupBox3.Location = new System.Drawing.Point(17, 271);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(268, 53);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Smoothing";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cbCompositionMode);
            this.groupBox4.Location = new System.Drawing.Point(17, 414);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(268, 56);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Summarize table by";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 15;
            this.label3.Text = "Type";
            // 
            // cbCompositionMode
            // 
            this.cbCompositionMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCompositionMode.FormattingEnabled = true;
            this.cbCompositionMode.Location = new System.Drawing.Point(71, 19);
            this.cbCompositionMode.Name = "cbCompositionMode";
            this.cbCompositionMode.Size = new System.Drawing.Size(191, 21);
            this.cbCompositionMode.TabIndex = 15;
            this.cbCompositionMode.SelectedIndexChanged += new System.EventHandler(this.cbCompositionMode_SelectedIndexChanged);
            // 
            // CalculationType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gbNormal);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.cbValueItem);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblHeader);
            this.Name = "CalculationType";
            this.Size = new System.Drawing.Size(302, 482);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoSlidingAverage)).EndInit();
            this.gbNormal.ResumeLayout(false);
            this.gbNormal.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox gbNormal;
        private System.Windows.Forms.ComboBox optionNormalPoint;
        private System.Windows.Forms.CheckBox cbSlidingAvg;
        private System.Windows.Forms.NumericUpDown infoSlidingAverage;
        private System.Windows.Forms.CheckBox infoMultilevel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbValueItem;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox cbCalculationType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbNormalizeType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label onPointLabel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbCompositionMode;
        private System.Windows.Forms.CheckBox chkResetOnBlank;
        private System.Windows.Forms.CheckBox chkRemoveLeading;
        private System.Windows.Forms.ComboBox cbBlanksAs;
        private System.Windows.Forms.Label label5;
    }
}
