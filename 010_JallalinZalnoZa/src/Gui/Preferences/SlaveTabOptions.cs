/*
 * Shows one row of compound-chart options for a single slave tab. Four checkboxes mirror and edit
 * flags in that tab's ChartConfiguration, and two buttons move the slave within its parent's
 * SlaveTabs. A move raises TabOrderChanged first and then calls the parent's
 * SlaveTabsOrderChanged, so both see the list already reordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.Gui.Controls;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public partial class SlaveTabOptions : UserControl
    {
        /// <summary>
        /// Must be a TabSlave, because the constructor and both move handlers cast it to that type.
        /// </summary>
        TabBase tab = null;

        internal event EventHandler TabOrderChanged;

        bool initialized;

        internal SlaveTabOptions(TabBase tab, int index)
        {
            InitializeComponent();
            this.tab = tab;
            // The label uses the slave's own Index property, not the row position passed in.
            infoSlaveName.Text = "Layer " + ((TabSlave)tab).Index;
            infoUseMasterAxis.Checked = tab.ChartConfiguration.UseMasterAxis;
            infoStackedOffset.Checked = tab.ChartConfiguration.CompoundStackedOffset;
            chkAlignZero.Checked = tab.ChartConfiguration.CompoundAlignZero;
            chkAlignGrid.Checked = tab.ChartConfiguration.CompoundAlignGrid;

            // index is the 1-based row position. With three slaves, row 1 cannot move up and row 3
            // cannot move down, which keeps the Insert calls below within the list's range.
            if (index == 1)
            {
                actionMoveUp.Enabled = false;
            }

            if (index >= ((TabSlave)tab).Parent.SlaveTabs.Count)
            {
                actionMoveDown.Enabled = false;
            }

            initialized = true;
        }

        private void infoUseMasterAxis_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            tab.ChartConfiguration.UseMasterAxis = infoUseMasterAxis.Checked;
        }

        private void infoStackedOffset_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            tab.ChartConfiguration.CompoundStackedOffset = infoStackedOffset.Checked;
            // Reloads the master-axis box from the configuration after the write. If that changes
            // the box, its handler runs and stores the same value back.
            infoUseMasterAxis.Checked = tab.ChartConfiguration.UseMasterAxis;
        }

        private void actionMoveUp_Click(object sender, EventArgs e)
        {
            TabSlave slave = (TabSlave)tab;
            // The slave is removed and then inserted at index-1: for [A,B,C], moving C gives index
            // 2, then [A,B], then [A,C,B].
            int index = slave.Parent.SlaveTabs.IndexOf(slave);
            slave.Parent.SlaveTabs.Remove(slave);
            slave.Parent.SlaveTabs.Insert(index - 1, slave);
            if (this.TabOrderChanged != null)
            {
                this.TabOrderChanged(this, null);
            }

            slave.Parent.SlaveTabsOrderChanged();
        }

        private void actionMoveDown_Click(object sender, EventArgs e)
        {
            TabSlave slave = (TabSlave)tab;
            // Because the slave is removed first, index+1 lands just past its old neighbour:
            // moving B in [A,B,C] gives [A,C] and then [A,C,B].
            int index = slave.Parent.SlaveTabs.IndexOf(slave);
            slave.Parent.SlaveTabs.Remove(slave);
            slave.Parent.SlaveTabs.Insert(index + 1, slave);
            if (this.TabOrderChanged != null)
            {
                this.TabOrderChanged(this, null);
            }

            slave.Parent.SlaveTabsOrderChanged();
        }

        private void chkAlignZero_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            tab.ChartConfiguration.CompoundAlignZero = chkAlignZero.Checked;
        }

        private void chkAlignGrid_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            tab.ChartConfiguration.CompoundAlignGrid = chkAlignGrid.Checked;
        }


    }
}
