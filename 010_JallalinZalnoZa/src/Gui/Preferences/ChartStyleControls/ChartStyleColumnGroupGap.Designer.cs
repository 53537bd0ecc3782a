namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    partial class ChartStyleColumnGroupGap {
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
            this.grpBarGap = new System.Windows.Forms.GroupBox();
            this.trkBarGap = new System.Windows.Forms.TrackBar();
            this.grpBarGap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarGap)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBarGap
            // 
            this.grpBarGap.Controls.Add(this.trkBarGap);
            this.grpBarGap.Location = new System.Drawing.Point(3, 3);
            this.grpBarGap.Name = "grpBarGap";
            this.grpBarGap.Size = new System.Drawing.Size(263, 71);
            this.grpBarGap.TabIndex = 7;
            this.grpBarGap.TabStop = false;
            this.grpBarGap.Text = "Column group gap";
            // 
            // trkBarGap
            // 
            this.trkBarGap.Location = new System.Drawing.Point(6, 19);
            this.trkBarGap.Maximum = 9;
            this.trkBarGap.Name = "trkBarGap";
            this.trkBarGap.Size = new System.Drawing.Size(251, 45);
            this.trkBarGap.TabIndex = 0;
            this.trkBarGap.Scroll += new System.EventHandler(this.trkBarGap_Scroll);
            // 
            // ChartStyleColumnGroupGap
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.grpBarGap);
            this.Name = "ChartStyleColumnGroupGap";
            this.Size = new System.Drawing.Size(271, 77);
            this.grpBarGap.ResumeLayout(false);
            this.grpBarGap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkBarGap)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBarGap;
        private System.Windows.Forms.TrackBar trkBarGap;

       
    }
}
