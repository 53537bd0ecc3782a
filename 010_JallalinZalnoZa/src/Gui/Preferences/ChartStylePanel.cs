/*
 * Lets the user pick the active tab's chart type from a list and hosts a ChartStyleControlsManager
 * that shows the options for that type. The constructor fills the list once, and
 * ConfigurationChanged then refreshes the manager and selects the entry that matches the active
 * tab's ChartConfiguration.ChartType. Picking an entry writes the type back to that configuration
 * and refreshes the manager. The panel's height tracks the manager's height, staying 350 pixels
 * taller.
 */
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    public partial class ChartStylePanel : OptionsPanel
    {
        /// <summary>
        /// Starts true so that selections made while the list is filled and synced are not written
        /// back; lstChartType_SelectedIndexChanged returns early while it is set.
        /// </summary>
        private bool suspended = true;

        public ChartStylePanel()
        {
            InitializeComponent();

            lstChartType.Items.Add(new ChartTypeListItem(ChartType.Line));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.LineStacked));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.LineStacked100));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.Area));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.AreaStacked));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.AreaStacked100));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnClustred));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnStacked));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnStacked100));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnGant));
            lstChartType.Items.Add(new ChartTypeListItem(ChartType.ColumnWaterfall));
            // Bar, pie, XY and scatter types are offered only when the active tab is a Tab with no
            // slave tabs; otherwise the list ends at the column types.
            if (TabPanel.MainInstance.ActiveTab is Tab tab && tab.SlaveTabs.Count == 0)
            {
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarClustred));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarStacked));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarStacked100));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarGant));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.BarWaterfall));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.Pie));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.XyChart));
                lstChartType.Items.Add(new ChartTypeListItem(ChartType.Scatter));
                if (Datastructure.License.UserLicense.Instance.Internal)
                {
                    lstChartType.Items.Add(new ChartTypeListItem(ChartType.XyBox));
                }
            }
            chartStyleControlsManager1.SizeChanged += chartStyleControlsManager1_SizeChanged; ;


            // Runs the first sync, which also clears suspended so that later user selections take
            // effect.
            ConfigurationChanged();
        }

        private void chartStyleControlsManager1_SizeChanged(object sender, EventArgs e)
        {
            // Example: a manager height of 215 gives a panel height of 565, which replaces the
            // designer's 558.
            this.Size = new Size(this.Width, 350 + chartStyleControlsManager1.Height);
        }

        private void SetGroupboxOptions()
        {
            chartStyleControlsManager1.ChartTypeChanged();
            this.Size = new Size(this.Width, 350 + chartStyleControlsManager1.Height);
        }

        private void lstChartType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (suspended) return;

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType = ((ChartTypeListItem)lstChartType.SelectedItem).ChartType;
            SetGroupboxOptions();
        }

        public override void ConfigurationChanged()
        {
            base.ConfigurationChanged();

            SetGroupboxOptions();
            // Set after SetGroupboxOptions and before the selection loop, so that setting
            // SelectedIndex below does not write the type back and refresh the manager a second
            // time.
            suspended = true;

            chartStyleControlsManager1.ConfigurationChanged();


            ChartConfiguration tag = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            // If the configured type is not in the list, such as a bar type when the tab has slave
            // tabs, the previous selection stays as it was.
            for (int i = 0; i < lstChartType.Items.Count; i++)
            {
                if ((((ChartTypeListItem)lstChartType.Items[i]).ChartType) == tag.ChartType)
                {
                    lstChartType.SelectedIndex = i;
                    break;
                }
            }
            suspended = false;
        }
    }
}
