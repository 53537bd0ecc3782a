namespace Jallalin.ZalnoZa.Gui.Preferences.Chart.ChartStyleControls
{
    partial class ChartStyleLineMarker
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox chkDrawLineMarkers;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkMarkersOnly;
        private System.Windows.Forms.CheckBox chkLineTypes;
        private System.Windows.Forms.NumericUpDown markerScale;
        private System.Windows.Forms.Label label1;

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
            this.chkDrawLineMarkers = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.markerScale = new System.Windows.Forms.NumericUpDown();
            this.chkMarkersOnly = new System.Windows.Forms.CheckBox();
            this.chkLineTypes = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.markerScale)).BeginInit();
            this.SuspendLayout();
            // 
            // chkDrawLineMarkers
            // 
            this.chkDrawLineMarkers.AutoSize = true;
            this.chkDrawLineMarkers.Location = new System.Drawing.Point(6, 42);
            this.chkDrawLineMarkers.Name = "chkDrawLineMarkers";
            this.chkDrawLineMarkers.Size = new System.Drawing.Size(110, 17);
            this.chkDrawLineMarkers.TabIndex = 1;
            this.chkDrawLineMarkers.Text = "Draw line markers";
            this.chkDrawLineMarkers.UseVisualStyleBackColor = true;
            this.chkDrawLineMarkers.CheckedChanged += new System.EventHandler(this.chkDrawLineMarkers_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.markerScale);
            this.groupBox1.Controls.Add(this.chkMarkersOnly);
            this.groupBox1.Controls.Add(this.chkLineTypes);
            this.groupBox1.Controls.Add(this.chkDrawLineMarkers);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(265, 129);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Line type and marker";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Marker size";
            // 
            // markerScale
            // 
            this.markerScale.Location = new System.Drawing.Point(73, 88);
            this.markerScale.Maximum = 40m;
            this.markerScale.Minimum = 1m;
            this.markerScale.Name = "markerScale";
            this.markerScale.Size = new System.Drawing.Size(65, 20);
            this.markerScale.TabIndex = 4;
            this.markerScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.markerScale.Value = 1m;
            this.markerScale.ValueChanged += new System.EventHandler(this.markerScale_ValueChanged);
            // 
            // chkMarkersOnly
            // 
            this.chkMarkersOnly.AutoSize = true;
            this.chkMarkersOnly.Location = new System.Drawing.Point(36, 65);
            this.chkMarkersOnly.Name = "chkMarkersOnly";
            this.chkMarkersOnly.Size = new System.Drawing.Size(86, 17);
            this.chkMarkersOnly.TabIndex = 3;
            this.chkMarkersOnly.Text = "Markers only";
            this.chkMarkersOnly.UseVisualStyleBackColor = true;
            this.chkMarkersOnly.CheckedChanged += new System.EventHandler(this.chkMarkersOnly_CheckedChanged);
            // 
            // chkLineTypes
            // 
            this.chkLineTypes.AutoSize = true;
            this.chkLineTypes.Location = new System.Drawing.Point(6, 19);
            this.chkLineTypes.Name = "chkLineTypes";
            this.chkLineTypes.Size = new System.Drawing.Size(89, 17);
            this.chkLineTypes.TabIndex = 2;
            this.chkLineTypes.Text = "Use linetypes";
            this.chkLineTypes.UseVisualStyleBackColor = true;
            this.chkLineTypes.CheckedChanged += new System.EventHandler(this.chkLineTypes_CheckedChanged);
            // 
            // ChartStyleLineMarker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox1);
            this.Name = "ChartStyleLineMarker";
            this.Size = new System.Drawing.Size(271, 134);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.markerScale)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
