/*
 * Editor panel that mirrors the active tab's chart configuration for line types, line markers,
 * markers-only mode and marker size, and writes each change straight back to that configuration.
 * The constructor copies the current values into the controls before it sets initialized, so the
 * change handlers fired by that loading return without writing anything back.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.Chart.ChartStyleControls
{
    public partial class ChartStyleLineMarker : UserControl
    {
        /// <summary>
        /// False until the constructor has loaded the configuration; every handler returns early
        /// while it is false.
        /// </summary>
        private bool initialized;

        public ChartStyleLineMarker()
        {
            InitializeComponent();

            chkDrawLineMarkers.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineMarker;
            chkLineTypes.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineTypes;
            chkMarkersOnly.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseMarkersOnly;
            // NumericUpDown throws if the value is outside its 1 to 40 range, so MarkerScale must
            // lie within it here.
            markerScale.Value = (decimal)TabPanel.MainInstance.ActiveTab.ChartConfiguration.MarkerScale;

            // Markers only is editable just while line markers are drawn;
            // chkDrawLineMarkers_CheckedChanged reapplies the same rule.
            if (chkDrawLineMarkers.Checked)
            {
                chkMarkersOnly.Enabled = true;
            }
            else
            {
                chkMarkersOnly.Enabled = false;
            }

            initialized = true;
        }

        private void chkDrawLineMarkers_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineMarker = chkDrawLineMarkers.Checked;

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
            if (!initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseLineTypes = chkLineTypes.Checked;
        }

        private void chkMarkersOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseMarkersOnly = chkMarkersOnly.Checked;
        }

        private void markerScale_ValueChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            // Converted to float; the control keeps the value between 1 and 40.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.MarkerScale = (float)markerScale.Value;
        }
    }
}
