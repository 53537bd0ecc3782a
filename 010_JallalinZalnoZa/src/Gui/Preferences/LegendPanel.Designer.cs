namespace Jallalin.ZalnoZa.Gui.Preferences
{
    partial class LegendPanel
    {
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.Label lblHeader;
        private global::System.Windows.Forms.CheckBox chkDraw;
        private global::System.Windows.Forms.GroupBox grpAlign;
        private global::System.Windows.Forms.RadioButton rdoRight;
        private global::System.Windows.Forms.RadioButton rdoLeft;
        private global::System.Windows.Forms.RadioButton rdoBottom;
        private global::System.Windows.Forms.RadioButton rdoTop;
        private global::System.Windows.Forms.Panel panel1;
        private global::System.Windows.Forms.CheckBox invertedSorting;
        private global::System.Windows.Forms.CheckBox clipText;
        private global::System.Windows.Forms.CheckBox chkTop;
        private global::System.Windows.Forms.NumericUpDown spinnerTop;
        private global::System.Windows.Forms.Label label2;
        private global::System.Windows.Forms.Label label1;
        private global::System.Windows.Forms.RadioButton rdoCustom;
        private global::System.Windows.Forms.Label label5;
        private global::System.Windows.Forms.Label label3;
        private global::System.Windows.Forms.NumericUpDown spinnerRows;
        private global::System.Windows.Forms.NumericUpDown spinnerColumns;
        private global::System.Windows.Forms.Label label4;
        private global::System.Windows.Forms.CheckBox chkBackground;
        private global::System.Windows.Forms.RadioButton rdoBottomRight;
        private Controls.PreferenceTextBox tbPosY;
        private Controls.PreferenceTextBox tbPosX;
        private global::System.Windows.Forms.GroupBox fontGroupBox;
        private global::System.Windows.Forms.Label infoFontSize;
        private global::System.Windows.Forms.Label fontSizeLabel;
        private global::System.Windows.Forms.TrackBar fontSizeTrackBar;
        private Controls.FontPickerComboBox fontNameFontPickerComboBox;
        private global::System.Windows.Forms.Button resetFontButton;
        private global::System.Windows.Forms.Label fontLabel;
        private global::System.Windows.Forms.GroupBox grpSize;
        private global::System.Windows.Forms.Label patternSizeLabel;
        private global::System.Windows.Forms.TrackBar patternSize;
        private global::System.Windows.Forms.NumericUpDown clipTextNumericUpDown;
        private global::System.Windows.Forms.CheckBox chkHideCalculation;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new global::System.Windows.Forms.Label();
            this.chkDraw = new global::System.Windows.Forms.CheckBox();
            this.grpAlign = new global::System.Windows.Forms.GroupBox();
            this.rdoBottomRight = new global::System.Windows.Forms.RadioButton();
            this.label4 = new global::System.Windows.Forms.Label();
            this.label5 = new global::System.Windows.Forms.Label();
            this.label3 = new global::System.Windows.Forms.Label();
            this.spinnerRows = new global::System.Windows.Forms.NumericUpDown();
            this.spinnerColumns = new global::System.Windows.Forms.NumericUpDown();
            this.label2 = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.tbPosY = new Controls.PreferenceTextBox();
            this.tbPosX = new Controls.PreferenceTextBox();
            this.rdoCustom = new global::System.Windows.Forms.RadioButton();
            this.panel1 = new global::System.Windows.Forms.Panel();
            this.rdoRight = new global::System.Windows.Forms.RadioButton();
            this.rdoLeft = new global::System.Windows.Forms.RadioButton();
            this.rdoBottom = new global::System.Windows.Forms.RadioButton();
            this.rdoTop = new global::System.Windows.Forms.RadioButton();
            this.invertedSorting = new global::System.Windows.Forms.CheckBox();
            this.clipText = new global::System.Windows.Forms.CheckBox();
            this.chkTop = new global::System.Windows.Forms.CheckBox();
            this.spinnerTop = new global::System.Windows.Forms.NumericUpDown();
            this.chkBackground = new global::System.Windows.Forms.CheckBox();
            this.fontGroupBox = new global::System.Windows.Forms.GroupBox();
            this.infoFontSize = new global::System.Windows.Forms.Label();
            this.fontSizeLabel = new global::System.Windows.Forms.Label();
            this.fontSizeTrackBar = new global::System.Windows.Forms.TrackBar();
            this.fontNameFontPickerComboBox = new Controls.FontPickerComboBox();
            this.resetFontButton = new global::System.Windows.Forms.Button();
            this.fontLabel = new global::System.Windows.Forms.Label();
            this.grpSize = new global::System.Windows.Forms.GroupBox();
            this.patternSizeLabel = new global::System.Windows.Forms.Label();
            this.patternSize = new global::System.Windows.Forms.TrackBar();
            this.clipTextNumericUpDown = new global::System.Windows.Forms.NumericUpDown();
            this.chkHideCalculation = new global::System.Windows.Forms.CheckBox();
            this.grpAlign.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.spinnerRows).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.spinnerColumns).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.spinnerTop).BeginInit();
            this.fontGroupBox.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.fontSizeTrackBar).BeginInit();
            this.grpSize.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.patternSize).BeginInit();
            ((global::System.ComponentModel.ISupportInitialize)this.clipTextNumericUpDown).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new global::System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new global::System.Drawing.Size(63, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Legend";
            // 
            // chkDraw
            // 
            this.chkDraw.AutoSize = true;
            this.chkDraw.Location = new global::System.Drawing.Point(17, 45);
            this.chkDraw.Name = "chkDraw";
            this.chkDraw.Size = new global::System.Drawing.Size(88, 17);
            this.chkDraw.TabIndex = 1;
            this.chkDraw.Text = "Show legend";
            this.chkDraw.UseVisualStyleBackColor = true;
            this.chkDraw.CheckedChanged += new global::System.EventHandler(this.chkDraw_CheckedChanged);
            // 
            // grpAlign
            // 
            this.grpAlign.Controls.Add(this.rdoBottomRight);
            this.grpAlign.Controls.Add(this.label4);
            this.grpAlign.Controls.Add(this.label5);
            this.grpAlign.Controls.Add(this.label3);
            this.grpAlign.Controls.Add(this.spinnerRows);
            this.grpAlign.Controls.Add(this.spinnerColumns);
            this.grpAlign.Controls.Add(this.label2);
            this.grpAlign.Controls.Add(this.label1);
            this.grpAlign.Controls.Add(this.tbPosY);
            this.grpAlign.Controls.Add(this.tbPosX);
            this.grpAlign.Controls.Add(this.rdoCustom);
            this.grpAlign.Controls.Add(this.panel1);
            this.grpAlign.Controls.Add(this.rdoRight);
            this.grpAlign.Controls.Add(this.rdoLeft);
            this.grpAlign.Controls.Add(this.rdoBottom);
            this.grpAlign.Controls.Add(this.rdoTop);
            this.grpAlign.Location = new global::System.Drawing.Point(17, 183);
            this.grpAlign.Name = "grpAlign";
            this.grpAlign.Size = new global::System.Drawing.Size(266, 246);
            this.grpAlign.TabIndex = 7;
            this.grpAlign.TabStop = false;
            this.grpAlign.Text = "Alignment";
            // 
            // rdoBottomRight
            // 
            this.rdoBottomRight.AutoSize = true;
            this.rdoBottomRight.Location = new global::System.Drawing.Point(81, 146);
            this.rdoBottomRight.Name = "rdoBottomRight";
            this.rdoBottomRight.Size = new global::System.Drawing.Size(81, 17);
            this.rdoBottomRight.TabIndex = 19;
            this.rdoBottomRight.TabStop = true;
            this.rdoBottomRight.Text = "Bottom right";
            this.rdoBottomRight.UseVisualStyleBackColor = true;
            this.rdoBottomRight.CheckedChanged += new global::System.EventHandler(this.rdoBottomRight_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new global::System.Drawing.Point(18, 225);
            this.label4.Name = "label4";
            this.label4.Size = new global::System.Drawing.Size(181, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "For rows and columns 0 is automatic.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new global::System.Drawing.Point(120, 197);
            this.label5.Name = "label5";
            this.label5.Size = new global::System.Drawing.Size(47, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Columns";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new global::System.Drawing.Point(18, 197);
            this.label3.Name = "label3";
            this.label3.Size = new global::System.Drawing.Size(34, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Rows";
            // 
            // spinnerRows
            // 
            this.spinnerRows.Location = new global::System.Drawing.Point(59, 195);
            this.spinnerRows.Name = "spinnerRows";
            this.spinnerRows.Size = new global::System.Drawing.Size(45, 20);
            this.spinnerRows.TabIndex = 15;
            this.spinnerRows.ValueChanged += new global::System.EventHandler(this.spinnerRows_ValueChanged);
            // 
            // spinnerColumns
            // 
            this.spinnerColumns.Location = new global::System.Drawing.Point(173, 195);
            this.spinnerColumns.Name = "spinnerColumns";
            this.spinnerColumns.Size = new global::System.Drawing.Size(45, 20);
            this.spinnerColumns.TabIndex = 14;
            this.spinnerColumns.Value = new global::System.Decimal(new int[] {
                1,
                0,
                0,
                0});
            this.spinnerColumns.ValueChanged += new global::System.EventHandler(this.spinnerColumns_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new global::System.Drawing.Point(120, 172);
            this.label2.Name = "label2";
            this.label2.Size = new global::System.Drawing.Size(14, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Y";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new global::System.Drawing.Point(18, 172);
            this.label1.Name = "label1";
            this.label1.Size = new global::System.Drawing.Size(14, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "X";
            // 
            // tbPosY
            // 
            this.tbPosY.Location = new global::System.Drawing.Point(173, 169);
            this.tbPosY.Name = "tbPosY";
            this.tbPosY.Size = new global::System.Drawing.Size(45, 20);
            this.tbPosY.TabIndex = 11;
            this.tbPosY.TextChanged += new global::System.EventHandler(this.tbPosY_TextChanged);
            this.tbPosY.Leave += new global::System.EventHandler(this.tbPosY_Leave);
            // 
            // tbPosX
            // 
            this.tbPosX.Location = new global::System.Drawing.Point(59, 169);
            this.tbPosX.Name = "tbPosX";
            this.tbPosX.Size = new global::System.Drawing.Size(45, 20);
            this.tbPosX.TabIndex = 10;
            this.tbPosX.TextChanged += new global::System.EventHandler(this.tbPosX_TextChanged);
            this.tbPosX.Leave += new global::System.EventHandler(this.tbPosX_Leave);
            // 
            // rdoCustom
            // 
            this.rdoCustom.AutoSize = true;
            this.rdoCustom.Location = new global::System.Drawing.Point(15, 146);
            this.rdoCustom.Name = "rdoCustom";
            this.rdoCustom.Size = new global::System.Drawing.Size(60, 17);
            this.rdoCustom.TabIndex = 9;
            this.rdoCustom.TabStop = true;
            this.rdoCustom.Text = "Custom";
            this.rdoCustom.UseVisualStyleBackColor = true;
            this.rdoCustom.CheckedChanged += new global::System.EventHandler(this.rdoCustom_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel1.Location = new global::System.Drawing.Point(72, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new global::System.Drawing.Size(118, 52);
            this.panel1.TabIndex = 8;
            this.panel1.Paint += new global::System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseClick += new global::System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // rdoRight
            // 
            this.rdoRight.AutoSize = true;
            this.rdoRight.Location = new global::System.Drawing.Point(206, 64);
            this.rdoRight.Name = "rdoRight";
            this.rdoRight.Size = new global::System.Drawing.Size(50, 17);
            this.rdoRight.TabIndex = 5;
            this.rdoRight.TabStop = true;
            this.rdoRight.Text = "Right";
            this.rdoRight.UseVisualStyleBackColor = true;
            this.rdoRight.CheckedChanged += new global::System.EventHandler(this.rdoRight_CheckedChanged);
            // 
            // rdoLeft
            // 
            this.rdoLeft.AutoSize = true;
            this.rdoLeft.Location = new global::System.Drawing.Point(15, 64);
            this.rdoLeft.Name = "rdoLeft";
            this.rdoLeft.Size = new global::System.Drawing.Size(43, 17);
            this.rdoLeft.TabIndex = 7;
            this.rdoLeft.TabStop = true;
            this.rdoLeft.Text = "Left";
            this.rdoLeft.UseVisualStyleBackColor = true;
            this.rdoLeft.CheckedChanged += new global::System.EventHandler(this.rdoLeft_CheckedChanged);
            // 
            // rdoBottom
            // 
            this.rdoBottom.AutoSize = true;
            this.rdoBottom.Location = new global::System.Drawing.Point(106, 113);
            this.rdoBottom.Name = "rdoBottom";
            this.rdoBottom.Size = new global::System.Drawing.Size(58, 17);
            this.rdoBottom.TabIndex = 6;
            this.rdoBottom.TabStop = true;
            this.rdoBottom.Text = "Bottom";
            this.rdoBottom.UseVisualStyleBackColor = true;
            this.rdoBottom.CheckedChanged += new global::System.EventHandler(this.rdoBottom_CheckedChanged);
            // 
            // rdoTop
            // 
            this.rdoTop.AutoSize = true;
            this.rdoTop.Location = new global::System.Drawing.Point(106, 19);
            this.rdoTop.Name = "rdoTop";
            this.rdoTop.Size = new global::System.Drawing.Size(44, 17);
            this.rdoTop.TabIndex = 4;
            this.rdoTop.TabStop = true;
            this.rdoTop.Text = "Top";
            this.rdoTop.UseVisualStyleBackColor = true;
            this.rdoTop.CheckedChanged += new global::System.EventHandler(this.rdoTop_CheckedChanged);
            // 
            // invertedSorting
            // 
            this.invertedSorting.AutoSize = true;
            this.invertedSorting.Location = new global::System.Drawing.Point(17, 68);
            this.invertedSorting.Name = "invertedSorting";
            this.invertedSorting.Size = new global::System.Drawing.Size(80, 17);
            this.invertedSorting.TabIndex = 9;
            this.invertedSorting.Text = "Invert order";
            this.invertedSorting.UseVisualStyleBackColor = true;
            this.invertedSorting.CheckedChanged += new global::System.EventHandler(this.invertedSorting_CheckedChanged);
            // 
            // clipText
            // 
            this.clipText.AutoSize = true;
            this.clipText.Location = new global::System.Drawing.Point(17, 91);
            this.clipText.Name = "clipText";
            this.clipText.Size = new global::System.Drawing.Size(63, 17);
            this.clipText.TabIndex = 10;
            this.clipText.Text = "Clip text";
            this.clipText.UseVisualStyleBackColor = true;
            this.clipText.CheckedChanged += new global::System.EventHandler(this.clipText_CheckedChanged);
            // 
            // chkTop
            // 
            this.chkTop.AutoSize = true;
            this.chkTop.Location = new global::System.Drawing.Point(17, 114);
            this.chkTop.Name = "chkTop";
            this.chkTop.Size = new global::System.Drawing.Size(71, 17);
            this.chkTop.TabIndex = 11;
            this.chkTop.Text = "Show top";
            this.chkTop.UseVisualStyleBackColor = true;
            this.chkTop.CheckedChanged += new global::System.EventHandler(this.chkTop_CheckedChanged);
            // 
            // spinnerTop
            // 
            this.spinnerTop.Enabled = false;
            this.spinnerTop.Location = new global::System.Drawing.Point(99, 113);
            this.spinnerTop.Minimum = new global::System.Decimal(new int[] {
                1,
                0,
                0,
                0});
            this.spinnerTop.Name = "spinnerTop";
            this.spinnerTop.Size = new global::System.Drawing.Size(47, 20);
            this.spinnerTop.TabIndex = 12;
            this.spinnerTop.Value = new global::System.Decimal(new int[] {
                10,
                0,
                0,
                0});
            this.spinnerTop.ValueChanged += new global::System.EventHandler(this.spinnerTop_ValueChanged);
            // 
            // chkBackground
            // 
            this.chkBackground.AutoSize = true;
            this.chkBackground.Location = new global::System.Drawing.Point(17, 137);
            this.chkBackground.Name = "chkBackground";
            this.chkBackground.Size = new global::System.Drawing.Size(114, 17);
            this.chkBackground.TabIndex = 13;
            this.chkBackground.Text = "White background";
            this.chkBackground.UseVisualStyleBackColor = true;
            this.chkBackground.CheckedChanged += new global::System.EventHandler(this.chkBackground_CheckedChanged);
            // 
            // fontGroupBox
            // 
            this.fontGroupBox.Controls.Add(this.infoFontSize);
            this.fontGroupBox.Controls.Add(this.fontSizeLabel);
            this.fontGroupBox.Controls.Add(this.fontSizeTrackBar);
            this.fontGroupBox.Controls.Add(this.fontNameFontPickerComboBox);
            this.fontGroupBox.Controls.Add(this.resetFontButton);
            this.fontGroupBox.Controls.Add(this.fontLabel);
            this.fontGroupBox.Location = new global::System.Drawing.Point(17, 435);
            this.fontGroupBox.Name = "fontGroupBox";
            this.fontGroupBox.Size = new global::System.Drawing.Size(266, 123);
            this.fontGroupBox.TabIndex = 36;
            this.fontGroupBox.TabStop = false;
            this.fontGroupBox.Text = "Font";
            // 
            // infoFontSize
            // 
            this.infoFontSize.AutoSize = true;
            this.infoFontSize.Location = new global::System.Drawing.Point(185, 62);
            this.infoFontSize.Name = "infoFontSize";
            this.infoFontSize.Size = new global::System.Drawing.Size(33, 13);
            this.infoFontSize.TabIndex = 36;
            this.infoFontSize.Text = "100%";
            // 
            // fontSizeLabel
            // 
            this.fontSizeLabel.AutoSize = true;
            this.fontSizeLabel.Location = new global::System.Drawing.Point(10, 62);
            this.fontSizeLabel.Name = "fontSizeLabel";
            this.fontSizeLabel.Size = new global::System.Drawing.Size(27, 13);
            this.fontSizeLabel.TabIndex = 37;
            this.fontSizeLabel.Text = "Size";
            // 
            // fontSizeTrackBar
            // 
            this.fontSizeTrackBar.AutoSize = false;
            this.fontSizeTrackBar.LargeChange = 1;
            this.fontSizeTrackBar.Location = new global::System.Drawing.Point(58, 51);
            this.fontSizeTrackBar.Maximum = 20;
            this.fontSizeTrackBar.Minimum = 5;
            this.fontSizeTrackBar.Name = "fontSizeTrackBar";
            this.fontSizeTrackBar.Size = new global::System.Drawing.Size(121, 31);
            this.fontSizeTrackBar.TabIndex = 36;
            this.fontSizeTrackBar.TickFrequency = 5;
            this.fontSizeTrackBar.TickStyle = global::System.Windows.Forms.TickStyle.TopLeft;
            this.fontSizeTrackBar.Value = 10;
            this.fontSizeTrackBar.Scroll += new global::System.EventHandler(this.fontSizeTrackBar_Scroll);
            // 
            // fontNameFontPickerComboBox
            // 
            this.fontNameFontPickerComboBox.DrawMode = global::System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.fontNameFontPickerComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontNameFontPickerComboBox.FormattingEnabled = true;
            this.fontNameFontPickerComboBox.Location = new global::System.Drawing.Point(58, 24);
            this.fontNameFontPickerComboBox.Name = "fontNameFontPickerComboBox";
            this.fontNameFontPickerComboBox.Size = new global::System.Drawing.Size(121, 21);
            this.fontNameFontPickerComboBox.TabIndex = 53;
            this.fontNameFontPickerComboBox.SelectedIndexChanged += new global::System.EventHandler(this.fontNameFontPickerComboBox_SelectedIndexChanged);
            // 
            // resetFontButton
            // 
            this.resetFontButton.Location = new global::System.Drawing.Point(58, 88);
            this.resetFontButton.Name = "resetFontButton";
            this.resetFontButton.Size = new global::System.Drawing.Size(110, 23);
            this.resetFontButton.TabIndex = 52;
            this.resetFontButton.Text = "Reset to default";
            this.resetFontButton.UseVisualStyleBackColor = true;
            this.resetFontButton.Click += new global::System.EventHandler(this.resetFontButton_Click);
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new global::System.Drawing.Point(10, 27);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Size = new global::System.Drawing.Size(31, 13);
            this.fontLabel.TabIndex = 49;
            this.fontLabel.Text = "Font:";
            // 
            // grpSize
            // 
            this.grpSize.Controls.Add(this.patternSizeLabel);
            this.grpSize.Controls.Add(this.patternSize);
            this.grpSize.Location = new global::System.Drawing.Point(17, 564);
            this.grpSize.Name = "grpSize";
            this.grpSize.Size = new global::System.Drawing.Size(266, 49);
            this.grpSize.TabIndex = 37;
            this.grpSize.TabStop = false;
            this.grpSize.Text = "Pattern size";
            // 
            // patternSizeLabel
            // 
            this.patternSizeLabel.AutoSize = true;
            this.patternSizeLabel.Location = new global::System.Drawing.Point(12, 24);
            this.patternSizeLabel.Name = "patternSizeLabel";
            this.patternSizeLabel.Size = new global::System.Drawing.Size(13, 13);
            this.patternSizeLabel.TabIndex = 9;
            this.patternSizeLabel.Text = "1";
            // 
            // patternSize
            // 
            this.patternSize.AutoSize = false;
            this.patternSize.LargeChange = 1;
            this.patternSize.Location = new global::System.Drawing.Point(31, 19);
            this.patternSize.Maximum = 8;
            this.patternSize.Minimum = 2;
            this.patternSize.Name = "patternSize";
            this.patternSize.Size = new global::System.Drawing.Size(225, 24);
            this.patternSize.TabIndex = 0;
            this.patternSize.TickStyle = global::System.Windows.Forms.TickStyle.None;
            this.patternSize.Value = 2;
            this.patternSize.Scroll += new global::System.EventHandler(this.patternSize_Scroll);
            // 
            // clipTextNumericUpDown
            // 
            this.clipTextNumericUpDown.Enabled = false;
            this.clipTextNumericUpDown.Location = new global::System.Drawing.Point(99, 90);
            this.clipTextNumericUpDown.Minimum = new global::System.Decimal(new int[] {
                1,
                0,
                0,
                0});
            this.clipTextNumericUpDown.Name = "clipTextNumericUpDown";
            this.clipTextNumericUpDown.Size = new global::System.Drawing.Size(47, 20);
            this.clipTextNumericUpDown.TabIndex = 38;
            this.clipTextNumericUpDown.Value = new global::System.Decimal(new int[] {
                8,
                0,
                0,
                0});
            this.clipTextNumericUpDown.ValueChanged += new global::System.EventHandler(this.clipTextNumericUpDown_ValueChanged);
            // 
            // chkHideCalculation
            // 
            this.chkHideCalculation.AutoSize = true;
            this.chkHideCalculation.Location = new global::System.Drawing.Point(17, 160);
            this.chkHideCalculation.Name = "chkHideCalculation";
            this.chkHideCalculation.Size = new global::System.Drawing.Size(188, 17);
            this.chkHideCalculation.TabIndex = 39;
            this.chkHideCalculation.Text = "Display Calculation type for Values";
            this.chkHideCalculation.UseVisualStyleBackColor = true;
            this.chkHideCalculation.CheckedChanged += new global::System.EventHandler(this.chkHideCalculation_CheckedChanged);
            // 
            // LegendPanel
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = global::System.Drawing.Color.White;
            this.Controls.Add(this.chkHideCalculation);
            this.Controls.Add(this.clipTextNumericUpDown);
            this.Controls.Add(this.grpSize);
            this.Controls.Add(this.fontGroupBox);
            this.Controls.Add(this.chkBackground);
            this.Controls.Add(this.spinnerTop);
            this.Controls.Add(this.chkTop);
            this.Controls.Add(this.clipText);
            this.Controls.Add(this.invertedSorting);
            this.Controls.Add(this.grpAlign);
            this.Controls.Add(this.chkDraw);
            this.Controls.Add(this.lblHeader);
            this.Name = "LegendPanel";
            this.Size = new global::System.Drawing.Size(302, 618);
            this.grpAlign.ResumeLayout(false);
            this.grpAlign.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.spinnerRows).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.spinnerColumns).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.spinnerTop).EndInit();
            this.fontGroupBox.ResumeLayout(false);
            this.fontGroupBox.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.fontSizeTrackBar).EndInit();
            this.grpSize.ResumeLayout(false);
            this.grpSize.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.patternSize).EndInit();
            ((global::System.ComponentModel.ISupportInitialize)this.clipTextNumericUpDown).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
