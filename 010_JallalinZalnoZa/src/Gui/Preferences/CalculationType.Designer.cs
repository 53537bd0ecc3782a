namespace Jallalin.ZalnoZa.Gui.Preferences {
    partial class CalculationType {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculationType));
            this.lblHeader = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbBlanksAs = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkResetOnMultilevel = new System.Windows.Forms.CheckBox();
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
            this.txtLogBase = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkRawLogValues = new System.Windows.Forms.CheckBox();
            this.chkBlankAsZero = new System.Windows.Forms.CheckBox();
            this.chkMultilevel = new System.Windows.Forms.CheckBox();
            this.chkResetOnBlank = new System.Windows.Forms.CheckBox();
            this.chkRemoveLeading = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbCalculationType = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnlEdgePointsType = new System.Windows.Forms.Panel();
            this.rbEdgePointsType_ExcludeFromResult = new System.Windows.Forms.RadioButton();
            this.rbEdgePointsType_AverageWithout = new System.Windows.Forms.RadioButton();
            this.rbEdgePointsType_DoubleCountEdgeValue = new System.Windows.Forms.RadioButton();
            this.lblEdgePointsType = new System.Windows.Forms.Label();
            this.lblSlidingAverageType = new System.Windows.Forms.Label();
            this.pnlSlidingAverageType = new System.Windows.Forms.Panel();
            this.rbSlidingAverageType_Leading = new System.Windows.Forms.RadioButton();
            this.rbSlidingAverageType_Midpoint = new System.Windows.Forms.RadioButton();
            this.rbSlidingAverageType_Trailing = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbCompositionMode = new System.Windows.Forms.ComboBox();
            this.toolTipMultilevelMode = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipResetOnMultilevel = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoSlidingAverage)).BeginInit();
            this.gbNormal.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.pnlEdgePointsType.SuspendLayout();
            this.pnlSlidingAverageType.SuspendLayout();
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
            this.groupBox1.Location = new System.Drawing.Point(16, 504);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(269, 49);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Chart options";
            // 
            // cbBlanksAs
            // 
            this.cbBlanksAs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBlanksAs.FormattingEnabled = true;
            this.cbBlanksAs.Location = new System.Drawing.Point(97, 19);
            this.cbBlanksAs.Name = "cbBlanksAs";
            this.cbBlanksAs.Size = new System.Drawing.Size(166, 21);
            this.cbBlanksAs.TabIndex = 1;
            this.cbBlanksAs.SelectedIndexChanged += new System.EventHandler(this.cbBlanksAs_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 22);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Show blanks as";
            // 
            // chkResetOnMultilevel
            // 
            this.chkResetOnMultilevel.AutoSize = true;
            this.chkResetOnMultilevel.Location = new System.Drawing.Point(71, 92);
            this.chkResetOnMultilevel.Name = "chkResetOnMultilevel";
            this.chkResetOnMultilevel.Size = new System.Drawing.Size(115, 17);
            this.chkResetOnMultilevel.TabIndex = 4;
            this.chkResetOnMultilevel.Text = "Reset on multilevel";
            this.toolTipResetOnMultilevel.SetToolTip(this.chkResetOnMultilevel, "When two levels (eg Decade/Year) on X-axis: \r\n\r\nWill restart calculation when entering next higher level group");
            this.chkResetOnMultilevel.UseVisualStyleBackColor = true;
            this.chkResetOnMultilevel.CheckedChanged += new System.EventHandler(this.infoMultilevel_CheckedChanged);
            // 
            // cbSlidingAvg
            // 
            this.cbSlidingAvg.AutoSize = true;
            this.cbSlidingAvg.Location = new System.Drawing.Point(9, 19);
            this.cbSlidingAvg.Name = "cbSlidingAvg";
            this.cbSlidingAvg.Size = new System.Drawing.Size(99, 17);
            this.cbSlidingAvg.TabIndex = 1;
            this.cbSlidingAvg.Text = "Sliding average";
            this.cbSlidingAvg.UseVisualStyleBackColor = true;
            this.cbSlidingAvg.CheckedChanged += new System.EventHandler(this.cbSlidingAvg_CheckedChanged);
            // 
            // infoSlidingAverage
            // 
            this.infoSlidingAverage.Location = new System.Drawing.Point(114, 18);
            this.infoSlidingAverage.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.infoSlidingAverage.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.infoSlidingAverage.Name = "infoSlidingAverage";
            this.infoSlidingAverage.Size = new System.Drawing.Size(46, 20);
            this.infoSlidingAverage.TabIndex = 2;
            this.infoSlidingAverage.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.infoSlidingAverage.ValueChanged += new System.EventHandler(this.infoSlidingAverage_ValueChanged);
            // 
            // gbNormal
            // 
            this.gbNormal.Controls.Add(this.cbNormalizeType);
            this.gbNormal.Controls.Add(this.label4);
            this.gbNormal.Controls.Add(this.onPointLabel);
            this.gbNormal.Controls.Add(this.optionNormalPoint);
            this.gbNormal.Location = new System.Drawing.Point(16, 288);
            this.gbNormal.Name = "gbNormal";
            this.gbNormal.Size = new System.Drawing.Size(269, 77);
            this.gbNormal.TabIndex = 3;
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
            this.cbNormalizeType.TabIndex = 1;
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
            this.optionNormalPoint.TabIndex = 2;
            this.optionNormalPoint.SelectedIndexChanged += new System.EventHandler(this.optionNormalPoint_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Value item";
            // 
            // cbValueItem
            // 
            this.cbValueItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueItem.FormattingEnabled = true;
            this.cbValueItem.Location = new System.Drawing.Point(95, 45);
            this.cbValueItem.Name = "cbValueItem";
            this.cbValueItem.Size = new System.Drawing.Size(190, 21);
            this.cbValueItem.TabIndex = 1;
            this.cbValueItem.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtLogBase);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.chkRawLogValues);
            this.groupBox2.Controls.Add(this.chkBlankAsZero);
            this.groupBox2.Controls.Add(this.chkMultilevel);
            this.groupBox2.Controls.Add(this.chkResetOnBlank);
            this.groupBox2.Controls.Add(this.chkResetOnMultilevel);
            this.groupBox2.Controls.Add(this.chkRemoveLeading);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cbCalculationType);
            this.groupBox2.Location = new System.Drawing.Point(16, 77);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(269, 205);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Calculations";
            // 
            // txtLogBase
            // 
            this.txtLogBase.Location = new System.Drawing.Point(124, 160);
            this.txtLogBase.Margin = new System.Windows.Forms.Padding(2);
            this.txtLogBase.Name = "txtLogBase";
            this.txtLogBase.Size = new System.Drawing.Size(76, 20);
            this.txtLogBase.TabIndex = 7;
            this.txtLogBase.TextChanged += new System.EventHandler(this.txtLogBase_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(69, 162);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = "Log Base";
            // 
            // chkRawLogValues
            // 
            this.chkRawLogValues.AutoSize = true;
            this.chkRawLogValues.Location = new System.Drawing.Point(70, 185);
            this.chkRawLogValues.Name = "chkRawLogValues";
            this.chkRawLogValues.Size = new System.Drawing.Size(158, 17);
            this.chkRawLogValues.TabIndex = 8;
            this.chkRawLogValues.Text = "Display values as logarithms";
            this.chkRawLogValues.UseVisualStyleBackColor = true;
            this.chkRawLogValues.CheckedChanged += new System.EventHandler(this.chkLogarithmicAxises_CheckedChanged);
            // 
            // chkBlankAsZero
            // 
            this.chkBlankAsZero.AutoSize = true;
            this.chkBlankAsZero.Location = new System.Drawing.Point(71, 136);
            this.chkBlankAsZero.Name = "chkBlankAsZero";
            this.chkBlankAsZero.Size = new System.Drawing.Size(108, 17);
            this.chkBlankAsZero.TabIndex = 6;
            this.chkBlankAsZero.Text = "Treat blanks as 0";
            this.chkBlankAsZero.UseVisualStyleBackColor = true;
            this.chkBlankAsZero.CheckedChanged += new System.EventHandler(this.chkBlankAsZero_CheckedChanged);
            // 
            // chkMultilevel
            // 
            this.chkMultilevel.AutoSize = true;
            this.chkMultilevel.Location = new System.Drawing.Point(71, 113);
            this.chkMultilevel.Name = "chkMultilevel";
            this.chkMultilevel.Size = new System.Drawing.Size(120, 17);
            this.chkMultilevel.TabIndex = 5;
            this.chkMultilevel.Text = "Multilevel difference";
            this.toolTipMultilevelMode.SetToolTip(this.chkMultilevel, resources.GetString("chkMultilevel.ToolTip"));
            this.chkMultilevel.UseVisualStyleBackColor = true;
            this.chkMultilevel.CheckedChanged += new System.EventHandler(this.chkMultilevel_SelectedIndexChanged);
            // 
            // chkResetOnBlank
            // 
            this.chkResetOnBlank.AutoSize = true;
            this.chkResetOnBlank.Location = new System.Drawing.Point(71, 71);
            this.chkResetOnBlank.Name = "chkResetOnBlank";
            this.chkResetOnBlank.Size = new System.Drawing.Size(98, 17);
            this.chkResetOnBlank.TabIndex = 3;
            this.chkResetOnBlank.Text = "Reset on blank";
            this.chkResetOnBlank.UseVisualStyleBackColor = true;
            this.chkResetOnBlank.CheckedChanged += new System.EventHandler(this.chkResetOnBlank_CheckedChanged);
            // 
            // chkRemoveLeading
            // 
            this.chkRemoveLeading.AutoSize = true;
            this.chkRemoveLeading.Location = new System.Drawing.Point(71, 50);
            this.chkRemoveLeading.Name = "chkRemoveLeading";
            this.chkRemoveLeading.Size = new System.Drawing.Size(191, 17);
            this.chkRemoveLeading.TabIndex = 2;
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
            this.cbCalculationType.TabIndex = 1;
            this.cbCalculationType.SelectedIndexChanged += new System.EventHandler(this.cbCalculationType_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pnlEdgePointsType);
            this.groupBox3.Controls.Add(this.lblEdgePointsType);
            this.groupBox3.Controls.Add(this.lblSlidingAverageType);
            this.groupBox3.Controls.Add(this.pnlSlidingAverageType);
            this.groupBox3.Controls.Add(this.cbSlidingAvg);
            this.groupBox3.Controls.Add(this.infoSlidingAverage);
            this.groupBox3.Location = new System.Drawing.Point(16, 371);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(269, 127);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Smoothing";
            // 
            // pnlEdgePointsType
            // 
            this.pnlEdgePointsType.Controls.Add(this.rbEdgePointsType_ExcludeFromResult);
            this.pnlEdgePointsType.Controls.Add(this.rbEdgePointsType_AverageWithout);
            this.pnlEdgePointsType.Controls.Add(this.rbEdgePointsType_DoubleCountEdgeValue);
            this.pnlEdgePointsType.Location = new System.Drawing.Point(110, 59);
            this.pnlEdgePointsType.Name = "pnlEdgePointsType";
            this.pnlEdgePointsType.Size = new System.Drawing.Size(153, 63);
            this.pnlEdgePointsType.TabIndex = 5;
            // 
            // rbEdgePointsType_ExcludeFromResult
            // 
            this.rbEdgePointsType_ExcludeFromResult.AutoSize = true;
            this.rbEdgePointsType_ExcludeFromResult.Checked = true;
            this.rbEdgePointsType_ExcludeFromResult.Location = new System.Drawing.Point(3, 44);
            this.rbEdgePointsType_ExcludeFromResult.Name = "rbEdgePointsType_ExcludeFromResult";
            this.rbEdgePointsType_ExcludeFromResult.Size = new System.Drawing.Size(114, 17);
            this.rbEdgePointsType_ExcludeFromResult.TabIndex = 3;
            this.rbEdgePointsType_ExcludeFromResult.TabStop = true;
            this.rbEdgePointsType_ExcludeFromResult.Text = "Exclude from result";
            this.rbEdgePointsType_ExcludeFromResult.UseVisualStyleBackColor = true;
            this.rbEdgePointsType_ExcludeFromResult.CheckedChanged += new System.EventHandler(this.rbEdgePointsType_CheckedChanged);
            // 
            // rbEdgePointsType_AverageWithout
            // 
            this.rbEdgePointsType_AverageWithout.AutoSize = true;
            this.rbEdgePointsType_AverageWithout.Location = new System.Drawing.Point(3, 24);
            this.rbEdgePointsType_AverageWithout.Name = "rbEdgePointsType_AverageWithout";
            this.rbEdgePointsType_AverageWithout.Size = new System.Drawing.Size(147, 17);
            this.rbEdgePointsType_AverageWithout.TabIndex = 2;
            this.rbEdgePointsType_AverageWithout.Text = "Average without (lower N)";
            this.rbEdgePointsType_AverageWithout.UseVisualStyleBackColor = true;
            this.rbEdgePointsType_AverageWithout.CheckedChanged += new System.EventHandler(this.rbEdgePointsType_CheckedChanged);
            // 
            // rbEdgePointsType_DoubleCountEdgeValue
            // 
            this.rbEdgePointsType_DoubleCountEdgeValue.AutoSize = true;
            this.rbEdgePointsType_DoubleCountEdgeValue.Location = new System.Drawing.Point(3, 4);
            this.rbEdgePointsType_DoubleCountEdgeValue.Name = "rbEdgePointsType_DoubleCountEdgeValue";
            this.rbEdgePointsType_DoubleCountEdgeValue.Size = new System.Drawing.Size(145, 17);
            this.rbEdgePointsType_DoubleCountEdgeValue.TabIndex = 1;
            this.rbEdgePointsType_DoubleCountEdgeValue.Text = "Double-count edge value";
            this.rbEdgePointsType_DoubleCountEdgeValue.UseVisualStyleBackColor = true;
            this.rbEdgePointsType_DoubleCountEdgeValue.CheckedChanged += new System.EventHandler(this.rbEdgePointsType_CheckedChanged);
            // 
            // lblEdgePointsType
            // 
            this.lblEdgePointsType.AutoSize = true;
            this.lblEdgePointsType.Location = new System.Drawing.Point(106, 45);
            this.lblEdgePointsType.Name = "lblEdgePointsType";
            this.lblEdgePointsType.Size = new System.Drawing.Size(134, 13);
            this.lblEdgePointsType.TabIndex = 4;
            this.lblEdgePointsType.Text = "When points outside range";
            // 
            // lblSlidingAverageType
            // 
            this.lblSlidingAverageType.AutoSize = true;
            this.lblSlidingAverageType.Location = new System.Drawing.Point(7, 45);
            this.lblSlidingAverageType.Name = "lblSlidingAverageType";
            this.lblSlidingAverageType.Size = new System.Drawing.Size(73, 13);
            this.lblSlidingAverageType.TabIndex = 3;
            this.lblSlidingAverageType.Text = "Average point";
            // 
            // pnlSlidingAverageType
            // 
            this.pnlSlidingAverageType.Controls.Add(this.rbSlidingAverageType_Leading);
            this.pnlSlidingAverageType.Controls.Add(this.rbSlidingAverageType_Midpoint);
            this.pnlSlidingAverageType.Controls.Add(this.rbSlidingAverageType_Trailing);
            this.pnlSlidingAverageType.Location = new System.Drawing.Point(11, 59);
            this.pnlSlidingAverageType.Name = "pnlSlidingAverageType";
            this.pnlSlidingAverageType.Size = new System.Drawing.Size(70, 63);
            this.pnlSlidingAverageType.TabIndex = 3;
            // 
            // rbSlidingAverageType_Leading
            // 
            this.rbSlidingAverageType_Leading.AutoSize = true;
            this.rbSlidingAverageType_Leading.Location = new System.Drawing.Point(3, 44);
            this.rbSlidingAverageType_Leading.Name = "rbSlidingAverageType_Leading";
            this.rbSlidingAverageType_Leading.Size = new System.Drawing.Size(63, 17);
            this.rbSlidingAverageType_Leading.TabIndex = 3;
            this.rbSlidingAverageType_Leading.TabStop = true;
            this.rbSlidingAverageType_Leading.Text = "Leading";
            this.rbSlidingAverageType_Leading.UseVisualStyleBackColor = true;
            this.rbSlidingAverageType_Leading.CheckedChanged += new System.EventHandler(this.rbSlidingAverageType_CheckedChanged);
            // 
            // rbSlidingAverageType_Midpoint
            // 
            this.rbSlidingAverageType_Midpoint.AutoSize = true;
            this.rbSlidingAverageType_Midpoint.Location = new System.Drawing.Point(3, 24);
            this.rbSlidingAverageType_Midpoint.Name = "rbSlidingAverageType_Midpoint";
            this.rbSlidingAverageType_Midpoint.Size = new System.Drawing.Size(65, 17);
            this.rbSlidingAverageType_Midpoint.TabIndex = 2;
            this.rbSlidingAverageType_Midpoint.Text = "Midpoint";
            this.rbSlidingAverageType_Midpoint.UseVisualStyleBackColor = true;
            this.rbSlidingAverageType_Midpoint.CheckedChanged += new System.EventHandler(this.rbSlidingAverageType_CheckedChanged);
            // 
            // rbSlidingAverageType_Trailing
            // 
            this.rbSlidingAverageType_Trailing.AutoSize = true;
            this.rbSlidingAverageType_Trailing.Checked = true;
            this.rbSlidingAverageType_Trailing.Location = new System.Drawing.Point(3, 4);
            this.rbSlidingAverageType_Trailing.Name = "rbSlidingAverageType_Trailing";
            this.rbSlidingAverageType_Trailing.Size = new System.Drawing.Size(59, 17);
            this.rbSlidingAverageType_Trailing.TabIndex = 1;
            this.rbSlidingAverageType_Trailing.TabStop = true;
            this.rbSlidingAverageType_Trailing.Text = "Trailing";
            this.rbSlidingAverageType_Trailing.UseVisualStyleBackColor = true;
            this.rbSlidingAverageType_Trailing.CheckedChanged += new System.EventHandler(this.rbSlidingAverageType_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cbCompositionMode);
            this.groupBox4.Location = new System.Drawing.Point(16, 559);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(269, 49);
            this.groupBox4.TabIndex = 6;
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
            this.cbCompositionMode.Location = new System.Drawing.Point(97, 19);
            this.cbCompositionMode.Name = "cbCompositionMode";
            this.cbCompositionMode.Size = new System.Drawing.Size(166, 21);
            this.cbCompositionMode.TabIndex = 1;
            this.cbCompositionMode.SelectedIndexChanged += new System.EventHandler(this.cbCompositionMode_SelectedIndexChanged);
            // 
            // toolTipMultilevelMode
            // 
            this.toolTipMultilevelMode.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipMultilevelMode.ToolTipTitle = resources.GetString("toolTipMultilevelMode.ToolTipTitle");
            // 
            // toolTipResetOnMultilevel
            // 
            this.toolTipResetOnMultilevel.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipResetOnMultilevel.ToolTipTitle = "When two levels (eg Decade/Year) on X-axis: will restart calculation when entering next higher level group";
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
            this.Size = new System.Drawing.Size(302, 612);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoSlidingAverage)).EndInit();
            this.gbNormal.ResumeLayout(false);
            this.gbNormal.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnlEdgePointsType.ResumeLayout(false);
            this.pnlEdgePointsType.PerformLayout();
            this.pnlSlidingAverageType.ResumeLayout(false);
            this.pnlSlidingAverageType.PerformLayout();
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
        private System.Windows.Forms.CheckBox chkResetOnMultilevel;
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
        private System.Windows.Forms.CheckBox chkMultilevel;
        private System.Windows.Forms.ToolTip toolTipMultilevelMode;
        private System.Windows.Forms.ToolTip toolTipResetOnMultilevel;
        private System.Windows.Forms.CheckBox chkBlankAsZero;
        private System.Windows.Forms.CheckBox chkRawLogValues;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtLogBase;
        private System.Windows.Forms.Label lblSlidingAverageType;
        private System.Windows.Forms.Panel pnlSlidingAverageType;
        private System.Windows.Forms.RadioButton rbSlidingAverageType_Leading;
        private System.Windows.Forms.RadioButton rbSlidingAverageType_Midpoint;
        private System.Windows.Forms.RadioButton rbSlidingAverageType_Trailing;
        private System.Windows.Forms.Panel pnlEdgePointsType;
        private System.Windows.Forms.RadioButton rbEdgePointsType_ExcludeFromResult;
        private System.Windows.Forms.RadioButton rbEdgePointsType_AverageWithout;
        private System.Windows.Forms.RadioButton rbEdgePointsType_DoubleCountEdgeValue;
        private System.Windows.Forms.Label lblEdgePointsType;
    }
}
