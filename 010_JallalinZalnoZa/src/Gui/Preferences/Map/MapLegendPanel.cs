/*
 * Edits the active tab's map legend settings: whether the split and size legends show, their item
 * order, and an optional top count for the split legend. The constructor copies MapChartConfig
 * values into the check boxes and spinner. Each handler writes its control straight back and keeps
 * dependent controls enabled only while their parent option is on. No guard blocks the handlers
 * during loading, so the constructor's own assignments already run them.
 */
#region Using Statements

using Jallalin.ZalnoZa.Gui.TabElements;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using System;
using System.Windows.Forms;

#endregion

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    public partial class MapLegendPanel : UserControl
    {
        #region Constructor

        public MapLegendPanel()
        {
            InitializeComponent();

            chkShowChartSplitLegend.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.ShowLegend;
            chkShowChartSizeLegend.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSizeLegend.ShowLegend;
            chkInvertSplitItemsLegend.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.InvertOrder;
            chkInvertSizeItemsLegend.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSizeLegend.InvertOrder;

            // When ShowTop is null the spinner still shows 10, which is also its designer default.
            int? showTop = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.ShowTop;
            chkShowTop.Checked = (showTop != null);
            // This must follow the check box. For a stored 5, checking chkShowTop first runs
            // chkTop_CheckedChanged, which stores the spinner's old 10. This line then fires
            // spinnerTop_ValueChanged, which stores 5 again. Counts outside the spinner's 1..100
            // range (designer Minimum, default Maximum) throw here.
            spinnerTop.Value = showTop ?? 10;

            // Set directly because the change handler runs only when Checked actually changes. A
            // stored false leaves the box at its default and fires nothing, so without these lines
            // the dependent controls would stay enabled.
            chkInvertSplitItemsLegend.Enabled = chkShowChartSplitLegend.Checked;
            chkShowTop.Enabled = chkShowChartSplitLegend.Checked;
            spinnerTop.Enabled = chkShowChartSplitLegend.Checked && chkShowTop.Checked;
        }

        #endregion

        #region Event handlers

        private void chkShowChartSplitLegend_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.ShowLegend = chkShowChartSplitLegend.Checked;
            chkInvertSplitItemsLegend.Enabled = chkShowChartSplitLegend.Checked;
            chkShowTop.Enabled = chkShowChartSplitLegend.Checked;
            // The spinner needs both options on. Unchecking the split legend disables it, while
            // chkShowTop keeps its state for when the legend is shown again.
            spinnerTop.Enabled = chkShowChartSplitLegend.Checked && chkShowTop.Checked;
        }

        private void chkShowChartSizeLegend_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSizeLegend.ShowLegend = chkShowChartSizeLegend.Checked;
            chkInvertSizeItemsLegend.Enabled = chkShowChartSizeLegend.Checked;
        }

        private void patternSize_Scroll(object sender, EventArgs e)
        {
        }

        private void invertedSorting_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.InvertOrder = chkInvertSplitItemsLegend.Checked;
        }

        private void chkInvertSizeItemsLegend_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSizeLegend.InvertOrder = chkInvertSizeItemsLegend.Checked;
        }

        private void clipText_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void chkTop_CheckedChanged(object sender, EventArgs e)
        {
            // Checking stores the current spinner count. Unchecking stores null, the same value
            // the constructor reads as an unchecked box.
            TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.ShowTop = chkShowTop.Checked ? (int?)spinnerTop.Value : null;
            spinnerTop.Enabled = chkShowTop.Checked;
        }

        private void spinnerTop_ValueChanged(object sender, EventArgs e)
        {
            // Users can change the spinner only while it is enabled, that is, while both the split
            // legend and chkShowTop are checked. The constructor also reaches this handler when it
            // loads a stored count.
            TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DataSplitLegend.ShowTop = (int?)spinnerTop.Value;
        }

        #endregion
    }
}
