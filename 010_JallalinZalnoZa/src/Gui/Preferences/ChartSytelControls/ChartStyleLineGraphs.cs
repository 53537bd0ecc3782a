/*
 * Binds one check box to the NullAsZero flag of the active tab's chart configuration, which the
 * box's label shows as drawing blank values as 0. The constructor reads the flag into the box
 * once, and each later toggle writes the box's state straight back to that same configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls
{
    public class ChartStyleLineGraphs : UserControl
    {
        private IContainer components;
        private GroupBox gbOptions;
        private CheckBox chkNullAsZero;

        public ChartStyleLineGraphs()
        {
            InitializeComponent();
            // InitializeComponent has already wired the CheckedChanged handler, so if this changes
            // the box's state, the handler runs and writes back the value just read.
            chkNullAsZero.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.NullAsZero;
        }

        private void chkNullAsZero_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.NullAsZero = chkNullAsZero.Checked;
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
            gbOptions = new GroupBox();
            chkNullAsZero = new CheckBox();
            gbOptions.SuspendLayout();
            SuspendLayout();
            // 
            // gbOptions
            // 
            gbOptions.Controls.Add(chkNullAsZero);
            gbOptions.Location = new Point(3, 3);
            gbOptions.Name = "gbOptions";
            gbOptions.Size = new Size(265, 44);
            gbOptions.TabIndex = 0;
            gbOptions.TabStop = false;
            gbOptions.Text = "Options";
            // 
            // chkNullAsZero
            // 
            chkNullAsZero.AutoSize = true;
            chkNullAsZero.Location = new Point(6, 19);
            chkNullAsZero.Name = "chkNullAsZero";
            chkNullAsZero.Size = new Size(103, 17);
            chkNullAsZero.TabIndex = 0;
            chkNullAsZero.Text = "Draw blank as 0";
            chkNullAsZero.UseVisualStyleBackColor = true;
            chkNullAsZero.CheckedChanged += new EventHandler(chkNullAsZero_CheckedChanged);
            // 
            // ChartStyleLineGraphs
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(gbOptions);
            Name = "ChartStyleLineGraphs";
            Size = new Size(271, 50);
            gbOptions.ResumeLayout(false);
            gbOptions.PerformLayout();
            ResumeLayout(false);
        }
    }
}
