/*
 * Edits four line and marker settings of the active tab's chart configuration: line types, line
 * markers, markers-only mode and marker size. The constructor loads all four into the controls and
 * then sets the initialized flag. After that, each control's change handler writes its own value
 * back. The "Markers only" box is enabled only while "Draw line markers" is checked, and both the
 * constructor and that box's handler apply this rule.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls
{
    public class ChartStyleLineMarker : UserControl
    {
        /// <summary>
        /// Stays false while the constructor fills the controls, because those assignments raise
        /// the change events that InitializeComponent has already wired. Every handler returns
        /// early until this flag is set.
        /// </summary>
        private bool initialized;
        private IContainer components;
        private CheckBox chkDrawLineMarkers;
        private GroupBox groupBox1;
        private CheckBox chkMarkersOnly;
        private CheckBox chkLineTypes;
        private NumericUpDown markerScale;
        private Label label1;

        public ChartStyleLineMarker()
        {
            InitializeComponent();
            chkDrawLineMarkers.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineMarker;
            chkLineTypes.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineTypes;
            chkMarkersOnly.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseMarkersOnly;
            // The float is converted to decimal, so 2.5f becomes 2.5m. NumericUpDown rejects
            // values outside the Minimum to Maximum range set in InitializeComponent (1 to 40).
            markerScale.Value = (decimal) TabPanel.MainInstance.ActiveTab.ChartConfiguration.MarkerScale;
            // Matches the starting enabled state of "Markers only" to the loaded line-marker
            // setting.
            if (chkDrawLineMarkers.Checked)
            {
                chkMarkersOnly.Enabled = true;
            }
            else
            {
                chkMarkersOnly.Enabled = false;
            }
            // Set only after every control holds its loaded value, so the loading itself writes
            // nothing back to the configuration.
            initialized = true;
        }

        private void chkDrawLineMarkers_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized) return;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineMarker = chkDrawLineMarkers.Checked;
            // Only the enabled state changes here. The box's Checked value and UseMarkersOnly stay
            // as they were.
            if (chkDrawLineMarkers.Checked)
            {
                chkMarkersOnly.Enabled = true;
            }
            else
            {
                chkMarkersOnly.Enabled = false;
            }
        }

        private void chkLineTypes_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized) return;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineTypes = chkLineTypes.Checked;
        }

        private void chkMarkersOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized) return;
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseMarkersOnly = chkMarkersOnly.Checked;
        }

        private void markerScale_ValueChanged(object sender, EventArgs e)
        {
            if (!initialized) return;
            // Converts back to float for the configuration. The control keeps the value between 1
            // and 40.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.MarkerScale = (float)markerScale.Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            chkDrawLineMarkers = new CheckBox();
            groupBox1 = new GroupBox();
            label1 = new Label();
            markerScale = new NumericUpDown();
            chkMarkersOnly = new CheckBox();
            chkLineTypes = new CheckBox();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)markerScale).BeginInit();
            SuspendLayout();
            // 
            // chkDrawLineMarkers
            // 
            chkDrawLineMarkers.AutoSize = true;
            chkDrawLineMarkers.Location = new Point(6, 42);
            chkDrawLineMarkers.Name = "chkDrawLineMarkers";
            chkDrawLineMarkers.Size = new Size(110, 17);
            chkDrawLineMarkers.TabIndex = 1;
            chkDrawLineMarkers.Text = "Draw line markers";
            chkDrawLineMarkers.UseVisualStyleBackColor = true;
            chkDrawLineMarkers.CheckedChanged += new EventHandler(chkDrawLineMarkers_CheckedChanged);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label1);
            groupBox1.Controls.Add(markerScale);
            groupBox1.Controls.Add(chkMarkersOnly);
            groupBox1.Controls.Add(chkLineTypes);
            groupBox1.Controls.Add(chkDrawLineMarkers);
            groupBox1.Location = new Point(3, 3);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(265, 129);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Line type and marker";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 90);
            label1.Name = "label1";
            label1.Size = new Size(61, 13);
            label1.TabIndex = 5;
            label1.Text = "Marker size";
            // 
            // markerScale
            // 
            markerScale.Location = new Point(73, 88);
            markerScale.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
            markerScale.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            markerScale.Name = "markerScale";
            markerScale.Size = new Size(65, 20);
            markerScale.TabIndex = 4;
            markerScale.TextAlign = HorizontalAlignment.Right;
            markerScale.Value = new decimal(new int[] { 1, 0, 0, 0 });
            markerScale.ValueChanged += new EventHandler(markerScale_ValueChanged);
            // 
            // chkMarkersOnly
            // 
            chkMarkersOnly.AutoSize = true;
            chkMarkersOnly.Location = new Point(36, 65);
            chkMarkersOnly.Name = "chkMarkersOnly";
            chkMarkersOnly.Size = new Size(86, 17);
            chkMarkersOnly.TabIndex = 3;
            chkMarkersOnly.Text = "Markers only";
            chkMarkersOnly.UseVisualStyleBackColor = true;
            chkMarkersOnly.CheckedChanged += new EventHandler(chkMarkersOnly_CheckedChanged);
            // 
            // chkLineTypes
            // 
            chkLineTypes.AutoSize = true;
            chkLineTypes.Location = new Point(6, 19);
            chkLineTypes.Name = "chkLineTypes";
            chkLineTypes.Size = new Size(89, 17);
            chkLineTypes.TabIndex = 2;
            chkLineTypes.Text = "Use linetypes";
            chkLineTypes.UseVisualStyleBackColor = true;
            chkLineTypes.CheckedChanged += new EventHandler(chkLineTypes_CheckedChanged);
            // 
            // ChartStyleLineMarker
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(groupBox1);
            Name = "ChartStyleLineMarker";
            Size = new Size(271, 134);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)markerScale).EndInit();
            ResumeLayout(false);
        }
    }
}
