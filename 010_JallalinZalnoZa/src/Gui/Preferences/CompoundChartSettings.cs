/*
 * Binds compound-chart checkboxes to the ChartConfiguration of a target tab. The target is the
 * active tab when it is a Tab, and otherwise the active master tab; each handler looks it up again
 * rather than keeping it. The constructor copies the current values into the controls and fills a
 * panel with one SlaveTabOptions row per slave tab. The handlers then write each box back to the
 * configuration. When a row reorders the slaves, the panel rebuilds every row.
 */
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    /// <summary>
    /// Shows its name through ToString while carrying any object in Tag.
    /// </summary>
    class ComboBoxObjectItem
    {
        public object Tag { get; set; }

        string name = "";

        public ComboBoxObjectItem(string name, object tag)
        {
            this.name = name;
            this.Tag = tag;
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Shows a MeasureField by its GetTitle result.
    /// </summary>
    class ComboBoxMeasureFieldItem
    {
        public MeasureField MeasureField { get; set; }

        public ComboBoxMeasureFieldItem(MeasureField mf)
        {
            this.MeasureField = mf;
        }

        public override string ToString()
        {
            return this.MeasureField.GetTitle();
        }
    }

    public partial class CompoundChartSettings : UserControl
    {
        /// <summary>
        /// False while the constructor fills the boxes, so the CheckedChanged handlers this
        /// triggers return without writing the values just read back into the configuration.
        /// </summary>
        bool initialized;

        public CompoundChartSettings()
        {
            InitializeComponent();
            initialized = false;
            Tab tab;
            if (TabPanel.MainInstance.ActiveTab as Tab != null)
            {
                tab = (Tab)TabPanel.MainInstance.ActiveTab;
            }
            else
            {
                tab = TabPanel.MainInstance.ActiveMasterTab;
            }
            chkCombineAxes.Checked = tab.ChartConfiguration.CombineAxes;
            chkAlignZero.Checked = tab.ChartConfiguration.CompoundAlignZero;
            addSlaveTabs(tab);
            // With no slave tabs, both group boxes are disabled, so none of these settings can be
            // edited.
            if (tab.SlaveTabs.Count == 0)
            {
                this.gbMasterAxis.Enabled = false;
                this.gbSettings.Enabled = false;
            }
            initialized = true;
        }

        /// <summary>
        /// Stacks the rows using a running Y offset, so rows of height 23 land at 0, 23 and 46. The
        /// 1-based index tells each row whether it is first or last in the list.
        /// </summary>
        void addSlaveTabs(Tab tab)
        {
            this.containerSlaveTabs.Controls.Clear();

            Point p = new Point(0, 0);
            int index = 1;
            foreach (TabSlave slave in tab.SlaveTabs)
            {
                SlaveTabOptions stop = new SlaveTabOptions(slave,index);
                stop.TabOrderChanged += new EventHandler(sto_TabOrderChanged);
                this.containerSlaveTabs.Controls.Add(stop);
                stop.Location = new Point(0, p.Y);
                p.Y += stop.Height;
                index += 1;
            }
        }

        /// <summary>
        /// By the time this runs, the row has already moved its slave within SlaveTabs. Rebuilding
        /// every row therefore shows the new order and gives each row fresh up/down button
        /// enablement.
        /// </summary>
        void sto_TabOrderChanged(object sender, EventArgs e)
        {
            Tab tab;
            if (TabPanel.MainInstance.ActiveTab as Tab != null)
            {
                tab = (Tab)TabPanel.MainInstance.ActiveTab;
            }
            else
            {
                tab = TabPanel.MainInstance.ActiveMasterTab;
            }
            addSlaveTabs(tab);
        }

        /// <summary>
        /// Labels the box M for a Tab and with the index otherwise, tags it with the tab, places it
        /// in the master-axis group and returns its auto-sized width.
        /// </summary>
        int createCheckBox(TabBase tab, int index, Point pos, bool check)
        {
            CheckBox cb = new CheckBox();
            cb.AutoSize = true;
            cb.CheckedChanged += new EventHandler(toRet_CheckedChanged);
            cb.Tag = tab;
            cb.Text = tab as Tab != null ? "M" : index.ToString();
            cb.Checked = check;

            this.gbMasterAxis.Controls.Add(cb);
            cb.SetBounds(pos.X, pos.Y, cb.Width, cb.Height);

            return cb.Width;
        }

        /// <summary>
        /// Writes the box state to UseMasterAxis of the tab that createCheckBox stored in Tag.
        /// </summary>
        void toRet_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            CheckBox rb = (CheckBox)sender;
            ((TabBase)(rb.Tag)).ChartConfiguration.UseMasterAxis = rb.Checked;
        }

        private void chkCombineAxes_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            Tab tab;
            if (TabPanel.MainInstance.ActiveTab as Tab != null)
            {
                tab = (Tab)TabPanel.MainInstance.ActiveTab;
            }
            else
            {
                tab = TabPanel.MainInstance.ActiveMasterTab;
            }

            tab.ChartConfiguration.CombineAxes = chkCombineAxes.Checked;
        }

        private void chkAlignZero_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            Tab tab;
            if (TabPanel.MainInstance.ActiveTab as Tab != null)
            {
                tab = (Tab)TabPanel.MainInstance.ActiveTab;
            }
            else
            {
                tab = TabPanel.MainInstance.ActiveMasterTab;
            }

            tab.ChartConfiguration.CompoundAlignZero = chkAlignZero.Checked;
        }
    }
}
