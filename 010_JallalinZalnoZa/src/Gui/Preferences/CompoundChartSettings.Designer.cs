namespace Jallalin.ZalnoZa.Gui.Preferences
{
    partial class CompoundChartSettings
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
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.chkAlignZero = new System.Windows.Forms.CheckBox();
            this.chkCombineAxes = new System.Windows.Forms.CheckBox();
            this.gbMasterAxis = new System.Windows.Forms.GroupBox();
            this.containerSlaveTabs = new System.Windows.Forms.Panel();
            this.verticalLabel4 = new Jallalin.ZalnoZa.Gui.Controls.VerticalLabel();
            this.verticalLabel3 = new Jallalin.ZalnoZa.Gui.Controls.VerticalLabel();
            this.verticalLabel2 = new Jallalin.ZalnoZa.Gui.Controls.VerticalLabel();
            this.verticalLabel1 = new Jallalin.ZalnoZa.Gui.Controls.VerticalLabel();
            this.gbSettings.SuspendLayout();
            this.gbMasterAxis.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.chkAlignZero);
            this.gbSettings.Controls.Add(this.chkCombineAxes);
            this.gbSettings.Location = new System.Drawing.Point(17, 33);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(269, 74);
            this.gbSettings.TabIndex = 0;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Settings";
            // 
            // chkAlignZero
            // 
            this.chkAlignZero.AutoSize = true;
            this.chkAlignZero.Location = new System.Drawing.Point(15, 42);
            this.chkAlignZero.Name = "chkAlignZero";
            this.chkAlignZero.Size = new System.Drawing.Size(107, 17);
            this.chkAlignZero.TabIndex = 1;
            this.chkAlignZero.Text = "Align 0 for master";
            this.chkAlignZero.UseVisualStyleBackColor = true;
            this.chkAlignZero.CheckedChanged += new System.EventHandler(this.chkAlignZero_CheckedChanged);
            // 
            // chkCombineAxes
            // 
            this.chkCombineAxes.AutoSize = true;
            this.chkCombineAxes.Location = new System.Drawing.Point(15, 19);
            this.chkCombineAxes.Name = "chkCombineAxes";
            this.chkCombineAxes.Size = new System.Drawing.Size(169, 17);
            this.chkCombineAxes.TabIndex = 0;
            this.chkCombineAxes.Text = "Combine axes when same unit";
            this.chkCombineAxes.UseVisualStyleBackColor = true;
            this.chkCombineAxes.CheckedChanged += new System.EventHandler(this.chkCombineAxes_CheckedChanged);
            // 
            // gbMasterAxis
            // 
            this.gbMasterAxis.AutoSize = true;
            this.gbMasterAxis.Controls.Add(this.verticalLabel4);
            this.gbMasterAxis.Controls.Add(this.verticalLabel3);
            this.gbMasterAxis.Controls.Add(this.verticalLabel2);
            this.gbMasterAxis.Controls.Add(this.verticalLabel1);
            this.gbMasterAxis.Controls.Add(this.containerSlaveTabs);
            this.gbMasterAxis.Location = new System.Drawing.Point(17, 113);
            this.gbMasterAxis.Name = "gbMasterAxis";
            this.gbMasterAxis.Size = new System.Drawing.Size(332, 131);
            this.gbMasterAxis.TabIndex = 1;
            this.gbMasterAxis.TabStop = false;
            this.gbMasterAxis.Text = "Use master axis for tabs";
            // 
            // containerSlaveTabs
            // 
            this.containerSlaveTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.containerSlaveTabs.AutoSize = true;
            this.containerSlaveTabs.BackColor = System.Drawing.Color.White;
            this.containerSlaveTabs.Location = new System.Drawing.Point(6, 109);
            this.containerSlaveTabs.Name = "containerSlaveTabs";
            this.containerSlaveTabs.Size = new System.Drawing.Size(251, 11);
            this.containerSlaveTabs.TabIndex = 0;
            // 
            // verticalLabel4
            // 
            this.verticalLabel4.Location = new System.Drawing.Point(188, 24);
            this.verticalLabel4.Name = "verticalLabel4";
            this.verticalLabel4.Size = new System.Drawing.Size(27, 82);
            this.verticalLabel4.TabIndex = 8;
            this.verticalLabel4.Text = "Align grid";
            // 
            // verticalLabel3
            // 
            this.verticalLabel3.Location = new System.Drawing.Point(128, 24);
            this.verticalLabel3.Name = "verticalLabel3";
            this.verticalLabel3.Size = new System.Drawing.Size(27, 82);
            this.verticalLabel3.TabIndex = 7;
            this.verticalLabel3.Text = "Master axis";
            // 
            // verticalLabel2
            // 
            this.verticalLabel2.Location = new System.Drawing.Point(98, 24);
            this.verticalLabel2.Name = "verticalLabel2";
            this.verticalLabel2.Size = new System.Drawing.Size(27, 82);
            this.verticalLabel2.TabIndex = 6;
            this.verticalLabel2.Text = "Stacked offset";
            // 
            // verticalLabel1
            // 
            this.verticalLabel1.Location = new System.Drawing.Point(158, 24);
            this.verticalLabel1.Name = "verticalLabel1";
            this.verticalLabel1.Size = new System.Drawing.Size(27, 82);
            this.verticalLabel1.TabIndex = 2;
            this.verticalLabel1.Text = "Align 0";
            // 
            // CompoundChartSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.gbMasterAxis);
            this.Controls.Add(this.gbSettings);
            this.Name = "CompoundChartSettings";
            this.Size = new System.Drawing.Size(307, 333);
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            this.gbMasterAxis.ResumeLayout(false);
            this.gbMasterAxis.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.CheckBox chkCombineAxes;
        private System.Windows.Forms.GroupBox gbMasterAxis;
        private System.Windows.Forms.Panel containerSlaveTabs;
        private System.Windows.Forms.CheckBox chkAlignZero;
        private Jallalin.ZalnoZa.Gui.Controls.VerticalLabel verticalLabel1;
        private Jallalin.ZalnoZa.Gui.Controls.VerticalLabel verticalLabel4;
        private Jallalin.ZalnoZa.Gui.Controls.VerticalLabel verticalLabel3;
        private Jallalin.ZalnoZa.Gui.Controls.VerticalLabel verticalLabel2;
    }
}
