namespace Jallalin.ZalnoZa.Gui.Preferences
{
    partial class GridPanel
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
            this.groupLogarithmicValues = new System.Windows.Forms.GroupBox();
            this.rbTenFactorsPerDecade = new System.Windows.Forms.RadioButton();
            this.rbThreeFactorsPerDecade = new System.Windows.Forms.RadioButton();
            this.rbTwoFactorsPerDecade = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnlY = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.rdoAutoY = new System.Windows.Forms.RadioButton();
            this.rdoFixedY = new System.Windows.Forms.RadioButton();
            this.chkDrawY = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlX = new System.Windows.Forms.Panel();
            this.rdoAutoX = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.rdoFixedX = new System.Windows.Forms.RadioButton();
            this.chkDrawX = new System.Windows.Forms.CheckBox();
            this.lblHeader = new System.Windows.Forms.Label();
            this.rbOneFactorPerDecade = new System.Windows.Forms.RadioButton();
            this.txtUnitY = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.txtUnitX = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.groupLogarithmicValues.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlY.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.pnlX.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupLogarithmicValues
            // 
            this.groupLogarithmicValues.Controls.Add(this.rbOneFactorPerDecade);
            this.groupLogarithmicValues.Controls.Add(this.rbTenFactorsPerDecade);
            this.groupLogarithmicValues.Controls.Add(this.rbThreeFactorsPerDecade);
            this.groupLogarithmicValues.Controls.Add(this.rbTwoFactorsPerDecade);
            this.groupLogarithmicValues.Controls.Add(this.label3);
            this.groupLogarithmicValues.Location = new System.Drawing.Point(17, 310);
            this.groupLogarithmicValues.Name = "groupLogarithmicValues";
            this.groupLogarithmicValues.Size = new System.Drawing.Size(263, 108);
            this.groupLogarithmicValues.TabIndex = 8;
            this.groupLogarithmicValues.TabStop = false;
            this.groupLogarithmicValues.Text = "Logarithmic values";
            // 
            // rbTenFactorsPerDecade
            // 
            this.rbTenFactorsPerDecade.AutoSize = true;
            this.rbTenFactorsPerDecade.Location = new System.Drawing.Point(13, 62);
            this.rbTenFactorsPerDecade.Name = "rbTenFactorsPerDecade";
            this.rbTenFactorsPerDecade.Size = new System.Drawing.Size(45, 21);
            this.rbTenFactorsPerDecade.TabIndex = 10;
            this.rbTenFactorsPerDecade.TabStop = true;
            this.rbTenFactorsPerDecade.Text = "10";
            this.rbTenFactorsPerDecade.UseVisualStyleBackColor = true;
            this.rbTenFactorsPerDecade.CheckedChanged += new System.EventHandler(this.rbTenFactorsPerDecade_CheckedChanged);
            // 
            // rbThreeFactorsPerDecade
            // 
            this.rbThreeFactorsPerDecade.AutoSize = true;
            this.rbThreeFactorsPerDecade.Location = new System.Drawing.Point(64, 62);
            this.rbThreeFactorsPerDecade.Name = "rbThreeFactorsPerDecade";
            this.rbThreeFactorsPerDecade.Size = new System.Drawing.Size(37, 21);
            this.rbThreeFactorsPerDecade.TabIndex = 9;
            this.rbThreeFactorsPerDecade.TabStop = true;
            this.rbThreeFactorsPerDecade.Text = "3";
            this.rbThreeFactorsPerDecade.UseVisualStyleBackColor = true;
            this.rbThreeFactorsPerDecade.CheckedChanged += new System.EventHandler(this.rbThreeFactorsPerDecade_CheckedChanged);
            // 
            // rbTwoFactorsPerDecade
            // 
            this.rbTwoFactorsPerDecade.AutoSize = true;
            this.rbTwoFactorsPerDecade.Location = new System.Drawing.Point(107, 62);
            this.rbTwoFactorsPerDecade.Name = "rbTwoFactorsPerDecade";
            this.rbTwoFactorsPerDecade.Size = new System.Drawing.Size(37, 21);
            this.rbTwoFactorsPerDecade.TabIndex = 8;
            this.rbTwoFactorsPerDecade.TabStop = true;
            this.rbTwoFactorsPerDecade.Text = "2";
            this.rbTwoFactorsPerDecade.UseVisualStyleBackColor = true;
            this.rbTwoFactorsPerDecade.CheckedChanged += new System.EventHandler(this.rbTwoFactorsPerDecade_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 17);
            this.label3.TabIndex = 4;
            this.label3.Text = "Factors per decade";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pnlY);
            this.groupBox2.Controls.Add(this.chkDrawY);
            this.groupBox2.Location = new System.Drawing.Point(17, 180);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(263, 108);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Y Axis";
            // 
            // pnlY
            // 
            this.pnlY.Controls.Add(this.label2);
            this.pnlY.Controls.Add(this.txtUnitY);
            this.pnlY.Controls.Add(this.rdoAutoY);
            this.pnlY.Controls.Add(this.rdoFixedY);
            this.pnlY.Location = new System.Drawing.Point(6, 53);
            this.pnlY.Name = "pnlY";
            this.pnlY.Size = new System.Drawing.Size(251, 49);
            this.pnlY.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "Unit";
            // 
            // rdoAutoY
            // 
            this.rdoAutoY.AutoSize = true;
            this.rdoAutoY.Location = new System.Drawing.Point(7, 24);
            this.rdoAutoY.Name = "rdoAutoY";
            this.rdoAutoY.Size = new System.Drawing.Size(58, 21);
            this.rdoAutoY.TabIndex = 6;
            this.rdoAutoY.TabStop = true;
            this.rdoAutoY.Text = "Auto";
            this.rdoAutoY.UseVisualStyleBackColor = true;
            this.rdoAutoY.CheckedChanged += new System.EventHandler(this.rdoAutoY_CheckedChanged);
            // 
            // rdoFixedY
            // 
            this.rdoFixedY.AutoSize = true;
            this.rdoFixedY.Location = new System.Drawing.Point(60, 24);
            this.rdoFixedY.Name = "rdoFixedY";
            this.rdoFixedY.Size = new System.Drawing.Size(62, 21);
            this.rdoFixedY.TabIndex = 7;
            this.rdoFixedY.TabStop = true;
            this.rdoFixedY.Text = "Fixed";
            this.rdoFixedY.UseVisualStyleBackColor = true;
            this.rdoFixedY.CheckedChanged += new System.EventHandler(this.rdoFixedY_CheckedChanged);
            // 
            // chkDrawY
            // 
            this.chkDrawY.AutoSize = true;
            this.chkDrawY.Location = new System.Drawing.Point(13, 25);
            this.chkDrawY.Name = "chkDrawY";
            this.chkDrawY.Size = new System.Drawing.Size(119, 21);
            this.chkDrawY.TabIndex = 5;
            this.chkDrawY.Text = "Draw gridlines";
            this.chkDrawY.UseVisualStyleBackColor = true;
            this.chkDrawY.CheckedChanged += new System.EventHandler(this.chkDrawY_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlX);
            this.groupBox1.Controls.Add(this.chkDrawX);
            this.groupBox1.Location = new System.Drawing.Point(17, 55);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(263, 108);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "X Axis";
            // 
            // pnlX
            // 
            this.pnlX.Controls.Add(this.txtUnitX);
            this.pnlX.Controls.Add(this.rdoAutoX);
            this.pnlX.Controls.Add(this.label1);
            this.pnlX.Controls.Add(this.rdoFixedX);
            this.pnlX.Location = new System.Drawing.Point(6, 48);
            this.pnlX.Name = "pnlX";
            this.pnlX.Size = new System.Drawing.Size(251, 54);
            this.pnlX.TabIndex = 5;
            // 
            // rdoAutoX
            // 
            this.rdoAutoX.AutoSize = true;
            this.rdoAutoX.Location = new System.Drawing.Point(7, 25);
            this.rdoAutoX.Name = "rdoAutoX";
            this.rdoAutoX.Size = new System.Drawing.Size(58, 21);
            this.rdoAutoX.TabIndex = 2;
            this.rdoAutoX.TabStop = true;
            this.rdoAutoX.Text = "Auto";
            this.rdoAutoX.UseVisualStyleBackColor = true;
            this.rdoAutoX.CheckedChanged += new System.EventHandler(this.rdoAutoX_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Unit";
            // 
            // rdoFixedX
            // 
            this.rdoFixedX.AutoSize = true;
            this.rdoFixedX.Location = new System.Drawing.Point(60, 25);
            this.rdoFixedX.Name = "rdoFixedX";
            this.rdoFixedX.Size = new System.Drawing.Size(62, 21);
            this.rdoFixedX.TabIndex = 3;
            this.rdoFixedX.TabStop = true;
            this.rdoFixedX.Text = "Fixed";
            this.rdoFixedX.UseVisualStyleBackColor = true;
            this.rdoFixedX.CheckedChanged += new System.EventHandler(this.rdoFixedX_CheckedChanged);
            // 
            // chkDrawX
            // 
            this.chkDrawX.AutoSize = true;
            this.chkDrawX.Location = new System.Drawing.Point(13, 25);
            this.chkDrawX.Name = "chkDrawX";
            this.chkDrawX.Size = new System.Drawing.Size(119, 21);
            this.chkDrawX.TabIndex = 1;
            this.chkDrawX.Text = "Draw gridlines";
            this.chkDrawX.UseVisualStyleBackColor = true;
            this.chkDrawX.CheckedChanged += new System.EventHandler(this.chkDrawX_CheckedChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(88, 25);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Gridlines";
            // 
            // rbOneFactorPerDecade
            // 
            this.rbOneFactorPerDecade.AutoSize = true;
            this.rbOneFactorPerDecade.Location = new System.Drawing.Point(150, 62);
            this.rbOneFactorPerDecade.Name = "rbOneFactorPerDecade";
            this.rbOneFactorPerDecade.Size = new System.Drawing.Size(37, 21);
            this.rbOneFactorPerDecade.TabIndex = 11;
            this.rbOneFactorPerDecade.TabStop = true;
            this.rbOneFactorPerDecade.Text = "1";
            this.rbOneFactorPerDecade.UseVisualStyleBackColor = true;
            this.rbOneFactorPerDecade.CheckedChanged += new System.EventHandler(this.rbOneFactorPerDecade_CheckedChanged);
            // 
            // txtUnitY
            // 
            this.txtUnitY.Location = new System.Drawing.Point(119, 23);
            this.txtUnitY.Name = "txtUnitY";
            this.txtUnitY.Size = new System.Drawing.Size(124, 22);
            this.txtUnitY.TabIndex = 8;
            this.txtUnitY.TextChanged += new System.EventHandler(this.txtUnitY_TextChanged);
            this.txtUnitY.Leave += new System.EventHandler(this.txtUnitY_Leave);
            // 
            // txtUnitX
            // 
            this.txtUnitX.Location = new System.Drawing.Point(119, 24);
            this.txtUnitX.Name = "txtUnitX";
            this.txtUnitX.Size = new System.Drawing.Size(124, 22);
            this.txtUnitX.TabIndex = 4;
            this.txtUnitX.TextChanged += new System.EventHandler(this.txtUnitX_TextChanged);
            this.txtUnitX.Leave += new System.EventHandler(this.txtUnitX_Leave);
            // 
            // GridPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupLogarithmicValues);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblHeader);
            this.Name = "GridPanel";
            this.Size = new System.Drawing.Size(302, 434);
            this.groupLogarithmicValues.ResumeLayout(false);
            this.groupLogarithmicValues.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlY.ResumeLayout(false);
            this.pnlY.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.pnlX.ResumeLayout(false);
            this.pnlX.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkDrawX;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoFixedX;
        private System.Windows.Forms.RadioButton rdoAutoX;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdoFixedY;
        private System.Windows.Forms.RadioButton rdoAutoY;
        private System.Windows.Forms.CheckBox chkDrawY;
        private System.Windows.Forms.Panel pnlX;
        private System.Windows.Forms.Panel pnlY;
        private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox txtUnitX;
        private Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox txtUnitY;
        private System.Windows.Forms.GroupBox groupLogarithmicValues;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbTenFactorsPerDecade;
        private System.Windows.Forms.RadioButton rbThreeFactorsPerDecade;
        private System.Windows.Forms.RadioButton rbTwoFactorsPerDecade;
        private System.Windows.Forms.RadioButton rbOneFactorPerDecade;
    }
}
