/*
 * Shows one row for a slave tab, labelled with its layer index. Its four checkboxes write straight
 * into that tab's ChartConfiguration, and its arrow buttons move the tab one place within its
 * parent's SlaveTabs list. A move raises TabOrderChanged for the owner first and then calls the
 * parent's SlaveTabsOrderChanged. The tab passed in must be a TabSlave, since the constructor and
 * the move handlers cast it.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.DataView;

namespace Jallalin.ZalnoZa.Gui.Preferences.UserControls {
    public partial class SlaveTabOptions : UserControl {
        private TabBase tab;
        /// <summary>
        /// Set at the end of the constructor, so the initial Checked assignments don't write back.
        /// </summary>
        private bool initialized;

        internal event EventHandler TabOrderChanged;
        /// <summary>
        /// index is 1-based: a value of 1 disables Up, and any value at or above the slave count
        /// disables Down, for example row 3 of 3. The move handlers check no bounds themselves and
        /// rely on these disabled buttons.
        /// </summary>
        internal SlaveTabOptions(TabBase tab, int index) {
            InitializeComponent();
            this.tab = tab;
            infoSlaveName.Text = "Layer " + ((TabSlave) tab).Index;
            infoUseMasterAxis.Checked = tab.ChartConfiguration.UseMasterAxis;
            infoStackedOffset.Checked = tab.ChartConfiguration.CompoundStackedOffset;
            chkAlignZero.Checked = tab.ChartConfiguration.CompoundAlignZero;
            chkAlignGrid.Checked = tab.ChartConfiguration.CompoundAlignGrid;
            if (index == 1) {
                actionMoveUp.Enabled = false;
            }
            if (index >= ((TabSlave) tab).Parent.SlaveTabs.Count) {
                actionMoveDown.Enabled = false;
            }
            initialized = true;
        }

        private void infoUseMasterAxis_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            tab.ChartConfiguration.UseMasterAxis =  infoUseMasterAxis.Checked;
        }

        private void infoStackedOffset_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            tab.ChartConfiguration.CompoundStackedOffset = infoStackedOffset.Checked;
            // Reloads the master-axis box so it shows the value the configuration holds after the
            // offset is stored; if this changes the box, its handler writes that same value back.
            infoUseMasterAxis.Checked = tab.ChartConfiguration.UseMasterAxis;
        }

        private void actionMoveUp_Click(object sender, EventArgs e) {
            TabSlave slave = (TabSlave) tab;
            int i = slave.Parent.SlaveTabs.IndexOf(slave);
            // Removing first shifts the later items down. For [a, b, s], s at index 2 is removed
            // and then inserted at 1, giving [a, s, b].
            slave.Parent.SlaveTabs.Remove(slave);
            slave.Parent.SlaveTabs.Insert(i-1, slave);
            if (TabOrderChanged != null) {
                TabOrderChanged(this, null);
            }
            slave.Parent.SlaveTabsOrderChanged();
        }

        private void actionMoveDown_Click(object sender, EventArgs e) {
            TabSlave slave = (TabSlave) tab;
            int i = slave.Parent.SlaveTabs.IndexOf(slave);
            // For [s, a, b], s at index 0 is removed, leaving [a, b], and is then inserted at 1,
            // giving [a, s, b].
            slave.Parent.SlaveTabs.Remove(slave);
            slave.Parent.SlaveTabs.Insert(i+1, slave);
            if (TabOrderChanged != null) {
                TabOrderChanged(this, null);
            }
            slave.Parent.SlaveTabsOrderChanged();
        }

        private void chkAlignZero_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            tab.ChartConfiguration.CompoundAlignZero = chkAlignZero.Checked;
        }

        private void chkAlignGrid_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            tab.ChartConfiguration.CompoundAlignGrid = chkAlignGrid.Checked;
        }
    }
}
