using System.ComponentModel;
namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls {
    partial class ChartStyleBitmapLogic {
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkAlternateLogic = new System.Windows.Forms.CheckBox();
            this.cbXyBottom = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbXyBottom);
            this.groupBox1.Controls.Add(this.chkAlternateLogic);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(265, 63);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Bitmap logic";
            // 
            // chkAlternateLogic
            // 
            this.chkAlternateLogic.AutoSize = true;
            this.chkAlternateLogic.Location = new System.Drawing.Point(6, 19);
            this.chkAlternateLogic.Name = "chkAlternateLogic";
            this.chkAlternateLogic.Size = new System.Drawing.Size(148, 17);
            this.chkAlternateLogic.TabIndex = 1;
            this.chkAlternateLogic.Text = "Use alternate bitmap logic";
            this.chkAlternateLogic.UseVisualStyleBackColor = true;
            this.chkAlternateLogic.CheckedChanged += new System.EventHandler(this.chkAlternateLogic_CheckedChanged);
            // 
            // cbXyBottom
            // 
            this.cbXyBottom.AutoSize = true;
            this.cbXyBottom.Location = new System.Drawing.Point(42, 40);
            this.cbXyBottom.Name = "cbXyBottom";
            this.cbXyBottom.Size = new System.Drawing.Size(133, 17);
            this.cbXyBottom.TabIndex = 2;
            this.cbXyBottom.Text = "Bottom point as bitmap";
            this.cbXyBottom.UseVisualStyleBackColor = true;
            this.cbXyBottom.Visible = false;
            this.cbXyBottom.CheckedChanged += new System.EventHandler(this.cbXyBottom_CheckedChanged);
            // 
            // ChartStyleBitmapLogic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ChartStyleBitmapLogic";
            this.Size = new System.Drawing.Size(271, 69);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkAlternateLogic;
        private System.Windows.Forms.CheckBox cbXyBottom;
    }
}
