namespace Jallalin.ZalnoZa.Gui.Help
{
    partial class OpenProjectDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button actionKeep;
        private System.Windows.Forms.Button actionReplace;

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
            this.label1 = new System.Windows.Forms.Label();
            this.actionKeep = new System.Windows.Forms.Button();
            this.actionReplace = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Replace or add to current project?";
            // 
            // actionKeep
            // 
            this.actionKeep.Location = new System.Drawing.Point(91, 37);
            this.actionKeep.Name = "actionKeep";
            this.actionKeep.Size = new System.Drawing.Size(75, 23);
            this.actionKeep.TabIndex = 1;
            this.actionKeep.Text = "Add";
            this.actionKeep.UseVisualStyleBackColor = true;
            this.actionKeep.Click += new System.EventHandler(this.actionKeep_Click);
            // 
            // actionReplace
            // 
            this.actionReplace.Location = new System.Drawing.Point(172, 37);
            this.actionReplace.Name = "actionReplace";
            this.actionReplace.Size = new System.Drawing.Size(75, 23);
            this.actionReplace.TabIndex = 2;
            this.actionReplace.Text = "Replace";
            this.actionReplace.UseVisualStyleBackColor = true;
            this.actionReplace.Click += new System.EventHandler(this.actionReplace_Click);
            // 
            // OpenProjectDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 72);
            this.Controls.Add(this.actionReplace);
            this.Controls.Add(this.actionKeep);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "OpenProjectDialog";
            this.Text = "Opening Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
