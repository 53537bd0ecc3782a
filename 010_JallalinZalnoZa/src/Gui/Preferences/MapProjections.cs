/*
 * Lists the main map view's projections as MapProjection controls, one per entry, and acts as a
 * single-choice group. The constructor stacks the controls under the header and checks the one the
 * data drawer is currently using. Initialized is turned on only after every control has been added
 * and the current one checked. From then on, mp_OnCheck unchecks the rest whenever one control
 * reports a check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Preferences;
using Jallalin.ZalnoZa.Gui.Preferences.UserControls;
using Jallalin.ZalnoZa.Controls;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public class MapProjections : UserControl
    {
        private List<MapProjection> mapProjections = new List<MapProjection>();
        private System.ComponentModel.IContainer components;
        private Label lblHeader;

        public MapProjections()
            : base()
        {
            InitializeComponent();
            this.SuspendLayout();
            for (int i = 0; i < TabPanel.MainInstance.MapView.MapProjections.Count; i++)
            {
                MapProjection mp = new MapProjection(TabPanel.MainInstance.MapView.MapProjections[i]);
                // Rows start at y 43 below the header and step by each control's height; with a
                // height of 25, the third row (i 2) sits at 93.
                mp.Location = new Point(17, 43 + i * mp.Height);
                mp.OnCheck += mp_OnCheck;
                mapProjections.Add(mp);

                if (TabPanel.MainInstance.MapView.DataDrawer.MapProjection == TabPanel.MainInstance.MapView.MapProjections[i])
                    mp.Checked = true;

                this.Controls.Add(mp);
            }

            this.ResumeLayout(true);

            foreach (MapProjection mp in mapProjections)
            {
                mp.Initialized = true;
            }
        }

        void mp_OnCheck(object sender, EventArgs e)
        {
            // Every control other than the sender is unchecked, so the projections behave like
            // radio buttons.
            foreach (MapProjection mp in mapProjections)
            {
                if (sender != mp)
                {
                    mp.Checked = false;
                }
            }
        }

        #region Windows Form Designer generated code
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
            this.lblHeader = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(87, 20);
            this.lblHeader.TabIndex = 30;
            this.lblHeader.Text = "Projections";
            // 
            // MapProjections
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblHeader);
            this.Name = "MapProjections";
            this.Size = new System.Drawing.Size(307, 320);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
