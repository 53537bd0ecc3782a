namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    partial class ChartStyleValueLabels {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.grpValueLabels = new System.Windows.Forms.GroupBox();
            this.infoFontSize = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.fontPickerComboBox1 = new Jallalin.ZalnoZa.Gui.Controls.FontPickerComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.drawValueLabels = new System.Windows.Forms.CheckBox();
            this.rdoValueLabelOrV = new System.Windows.Forms.RadioButton();
            this.rdoValueLabelOrH = new System.Windows.Forms.RadioButton();
            this.rdoValueLabelOrA = new System.Windows.Forms.RadioButton();
            this.grpValueLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpValueLabels
            // 
            this.grpValueLabels.Controls.Add(this.infoFontSize);
            this.grpValueLabels.Controls.Add(this.label5);
            this.grpValueLabels.Controls.Add(this.trackBar1);
            this.grpValueLabels.Controls.Add(this.fontPickerComboBox1);
            this.grpValueLabels.Controls.Add(this.label3);
            this.grpValueLabels.Controls.Add(this.numericUpDown1);
            this.grpValueLabels.Controls.Add(this.label2);
            this.grpValueLabels.Controls.Add(this.drawValueLabels);
            this.grpValueLabels.Controls.Add(this.rdoValueLabelOrV);
            this.grpValueLabels.Controls.Add(this.rdoValueLabelOrH);
            this.grpValueLabels.Controls.Add(this.rdoValueLabelOrA);
            this.grpValueLabels.Location = new System.Drawing.Point(3, 3);
            this.grpValueLabels.Name = "grpValueLabels";
            this.grpValueLabels.Size = new System.Drawing.Size(265, 162);
            this.grpValueLabels.TabIndex = 45;
            this.grpValueLabels.TabStop = false;
            this.grpValueLabels.Text = "Value labels";
            // 
            // infoFontSize
            // 
            this.infoFontSize.AutoSize = true;
            this.infoFontSize.Location = new System.Drawing.Point(199, 105);
            this.infoFontSize.Name = "infoFontSize";
            this.infoFontSize.Size = new System.Drawing.Size(13, 13);
            this.infoFontSize.TabIndex = 53;
            this.infoFontSize.Text = "8";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(24, 105);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(27, 13);
            this.label5.TabIndex = 54;
            this.label5.Text = "Size";
            // 
            // trackBar1
            // 
            this.trackBar1.AutoSize = false;
            this.trackBar1.Location = new System.Drawing.Point(72, 94);
            this.trackBar1.Maximum = 25;
            this.trackBar1.Minimum = 5;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(121, 31);
            this.trackBar1.TabIndex = 52;
            this.trackBar1.Value = 8;
            this.trackBar1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trackBar1_KeyUp);
            this.trackBar1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseDown);
            this.trackBar1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trackBar1_MouseUp);
            // 
            // fontPickerComboBox1
            // 
            this.fontPickerComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.fontPickerComboBox1.FormattingEnabled = true;
            this.fontPickerComboBox1.Location = new System.Drawing.Point(72, 67);
            this.fontPickerComboBox1.Name = "fontPickerComboBox1";
            this.fontPickerComboBox1.Size = new System.Drawing.Size(121, 21);
            this.fontPickerComboBox1.TabIndex = 51;
            this.fontPickerComboBox1.SelectedIndexChanged += new System.EventHandler(this.fontPickerComboBox1_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 133);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 50;
            this.label3.Text = "Decimals:";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(72, 131);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(51, 20);
            this.numericUpDown1.TabIndex = 49;
            this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown1.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 46;
            this.label2.Text = "Label font:";
            // 
            // drawValueLabels
            // 
            this.drawValueLabels.AutoSize = true;
            this.drawValueLabels.Location = new System.Drawing.Point(9, 19);
            this.drawValueLabels.Name = "drawValueLabels";
            this.drawValueLabels.Size = new System.Drawing.Size(112, 17);
            this.drawValueLabels.TabIndex = 43;
            this.drawValueLabels.Text = "Show value labels";
            this.drawValueLabels.UseVisualStyleBackColor = true;
            this.drawValueLabels.CheckedChanged += new System.EventHandler(this.drawValueLabels_CheckedChanged);
            // 
            // rdoValueLabelOrV
            // 
            this.rdoValueLabelOrV.AutoSize = true;
            this.rdoValueLabelOrV.Location = new System.Drawing.Point(93, 42);
            this.rdoValueLabelOrV.Name = "rdoValueLabelOrV";
            this.rdoValueLabelOrV.Size = new System.Drawing.Size(60, 17);
            this.rdoValueLabelOrV.TabIndex = 41;
            this.rdoValueLabelOrV.TabStop = true;
            this.rdoValueLabelOrV.Text = "Vertical";
            this.rdoValueLabelOrV.UseVisualStyleBackColor = true;
            this.rdoValueLabelOrV.CheckedChanged += new System.EventHandler(this.rdoValueLabelOrV_CheckedChanged);
            // 
            // rdoValueLabelOrH
            // 
            this.rdoValueLabelOrH.AutoSize = true;
            this.rdoValueLabelOrH.Location = new System.Drawing.Point(171, 42);
            this.rdoValueLabelOrH.Name = "rdoValueLabelOrH";
            this.rdoValueLabelOrH.Size = new System.Drawing.Size(72, 17);
            this.rdoValueLabelOrH.TabIndex = 42;
            this.rdoValueLabelOrH.TabStop = true;
            this.rdoValueLabelOrH.Text = "Horizontal";
            this.rdoValueLabelOrH.UseVisualStyleBackColor = true;
            this.rdoValueLabelOrH.CheckedChanged += new System.EventHandler(this.rdoValueLabelOrH_CheckedChanged);
            // 
            // rdoValueLabelOrA
            // 
            this.rdoValueLabelOrA.AutoSize = true;
            this.rdoValueLabelOrA.Location = new System.Drawing.Point(9, 42);
            this.rdoValueLabelOrA.Name = "rdoValueLabelOrA";
            this.rdoValueLabelOrA.Size = new System.Drawing.Size(72, 17);
            this.rdoValueLabelOrA.TabIndex = 40;
            this.rdoValueLabelOrA.TabStop = true;
            this.rdoValueLabelOrA.Text = "Automatic";
            this.rdoValueLabelOrA.UseVisualStyleBackColor = true;
            this.rdoValueLabelOrA.CheckedChanged += new System.EventHandler(this.rdoValueLabelOrA_CheckedChanged);
            // 
            // ChartStyleValueLabels
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.grpValueLabels);
            this.Name = "ChartStyleValueLabels";
            this.Size = new System.Drawing.Size(271, 168);
            this.grpValueLabels.ResumeLayout(false);
            this.grpValueLabels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpValueLabels;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox drawValueLabels;
        private System.Windows.Forms.RadioButton rdoValueLabelOrV;
        private System.Windows.Forms.RadioButton rdoValueLabelOrH;
        private System.Windows.Forms.RadioButton rdoValueLabelOrA;
        private Controls.FontPickerComboBox fontPickerComboBox1;
        private System.Windows.Forms.Label infoFontSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar trackBar1;
    }
}
