namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    partial class ChartStyleColumnGap {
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
            this.grpInlineGap = new System.Windows.Forms.GroupBox();
            this.trkInlinegap = new System.Windows.Forms.TrackBar();
            this.grpInlineGap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkInlinegap)).BeginInit();
            this.SuspendLayout();
            // 
            // grpInlineGap
            // 
            this.grpInlineGap.Controls.Add(this.trkInlinegap);
            this.grpInlineGap.Location = new System.Drawing.Point(3, 3);
            this.grpInlineGap.Name = "grpInlineGap";
            this.grpInlineGap.Size = new System.Drawing.Size(263, 71);
            this.grpInlineGap.TabIndex = 8;
            this.grpInlineGap.TabStop = false;
            this.grpInlineGap.Text = "Column gap";
            // 
            // trkInlinegap
            // 
            this.trkInlinegap.Location = new System.Drawing.Point(6, 19);
            this.trkInlinegap.Maximum = 9;
            this.trkInlinegap.Name = "trkInlinegap";
            this.trkInlinegap.Size = new System.Drawing.Size(251, 45);
            this.trkInlinegap.TabIndex = 0;
            this.trkInlinegap.Scroll += new System.EventHandler(this.trkInlinegap_Scroll);
            // 
            // ChartStyleColumnGap
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.grpInlineGap);
            this.Name = "ChartStyleColumnGap";
            this.Size = new System.Drawing.Size(271, 79);
            this.grpInlineGap.ResumeLayout(false);
            this.grpInlineGap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkInlinegap)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpInlineGap;
        private System.Windows.Forms.TrackBar trkInlinegap;

        
    }
}
