using System.ComponentModel;
namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls {
    partial class ChartStyleScatterLines {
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
            this.rdLines = new System.Windows.Forms.RadioButton();
            this.rdMarkers = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdLines);
            this.groupBox1.Controls.Add(this.rdMarkers);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(265, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Line settings";
            // 
            // rdLines
            // 
            this.rdLines.AutoSize = true;
            this.rdLines.Location = new System.Drawing.Point(6, 42);
            this.rdLines.Name = "rdLines";
            this.rdLines.Size = new System.Drawing.Size(50, 17);
            this.rdLines.TabIndex = 1;
            this.rdLines.TabStop = true;
            this.rdLines.Text = "Lines";
            this.rdLines.UseVisualStyleBackColor = true;
            this.rdLines.CheckedChanged += new System.EventHandler(this.rdLines_CheckedChanged);
            // 
            // rdMarkers
            // 
            this.rdMarkers.AutoSize = true;
            this.rdMarkers.Location = new System.Drawing.Point(6, 19);
            this.rdMarkers.Name = "rdMarkers";
            this.rdMarkers.Size = new System.Drawing.Size(59, 17);
            this.rdMarkers.TabIndex = 0;
            this.rdMarkers.TabStop = true;
            this.rdMarkers.Text = "Scatter";
            this.rdMarkers.UseVisualStyleBackColor = true;
            this.rdMarkers.CheckedChanged += new System.EventHandler(this.rdMarkers_CheckedChanged);
            // 
            // ChartStyleScatterLines
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ChartStyleScatterLines";
            this.Size = new System.Drawing.Size(271, 79);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton rdLines;
        private System.Windows.Forms.RadioButton rdMarkers;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
