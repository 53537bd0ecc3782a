/*
 * Edits the active tab's general map settings. The constructor copies MapConfiguration values into
 * the tag check boxes, the two decimal spinners and the metric/imperial radio pair, and then sets
 * _active. From then on, each change handler writes its control's value straight back to
 * TabPanel.MainInstance.ActiveTab.MapConfiguration. That tab is looked up again on every change,
 * not kept from construction.
 */
#region Using Statements

using System;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Data.Map;
using Jallalin.ZalnoZa.Gui.TabElements;

#endregion

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    public partial class MapGeneralPanel : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays false while the constructor loads values into the controls. Assigning Checked or
        /// Value raises the same change events as a user edit, so without this guard the load would
        /// run every handler and write values back mid-load.
        /// </summary>
        private readonly bool _active;
        #endregion

        #region Constructor

        public MapGeneralPanel()
        {
            InitializeComponent();

            drawCubeVersion.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.DisplayCubeVersion;
            drawDateStamp.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.DisplayDatestamp;
            drawUsername.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.DisplayUsername;
            // NumericUpDown throws ArgumentOutOfRangeException for a Value outside its range. The
            // stored tooltip digits must therefore lie in 0..6 (the default Minimum and the
            // designer's Maximum), or construction fails. The unit digits below have the same
            // limit.
            tooltipDecimalsNumericUpDown.Value = TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DecimalDigitsToolTip;
            // Both radio buttons sit in unitsGroupBox, so at most one stays checked. A
            // MeasurementSystem matching neither value leaves both unchecked.
            rdoMetric.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MeasurementSystem == EMeasurementSystem.Metric;
            rdoImperial.Checked = TabPanel.MainInstance.ActiveTab.MapConfiguration.MeasurementSystem == EMeasurementSystem.Imperial;
            unitDecimalsNumericUpDown.Value = TabPanel.MainInstance.ActiveTab.MapConfiguration.MeasurementDecimalDigits;

            _active = true;
        }

        #endregion

        #region Private events

        private void drawCubeVersion_CheckedChanged(object sender, EventArgs e)
        {
            if (_active)
            {
                TabPanel.MainInstance.ActiveTab.MapConfiguration.DisplayCubeVersion = drawCubeVersion.Checked;
            }
        }

        private void drawDateStamp_CheckedChanged(object sender, EventArgs e)
        {
            if (_active)
            {
                TabPanel.MainInstance.ActiveTab.MapConfiguration.DisplayDatestamp = drawDateStamp.Checked;
            }
        }

        private void drawUsername_CheckedChanged(object sender, EventArgs e)
        {
            if (_active)
            {
                TabPanel.MainInstance.ActiveTab.MapConfiguration.DisplayUsername = drawUsername.Checked;
            }
        }

        private void decimalsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (_active)
            {
                TabPanel.MainInstance.ActiveTab.MapConfiguration.MapChartConfig.DecimalDigitsToolTip = (int)tooltipDecimalsNumericUpDown.Value;
            }
        }

        private void rdoMetric_CheckedChanged(object sender, EventArgs e)
        {
            // When the selection moves, both radio buttons raise CheckedChanged, one turning off
            // and one turning on. Testing Checked lets only the newly selected button write.
            // Clicking Imperial, for example, fires rdoMetric with Checked false, which is
            // ignored, and rdoImperial with true, which stores Imperial.
            if (_active && rdoMetric.Checked)
            {
                TabPanel.MainInstance.ActiveTab.MapConfiguration.MeasurementSystem = EMeasurementSystem.Metric;
            }
        }

        private void rdoImperial_CheckedChanged(object sender, EventArgs e)
        {
            if (_active && rdoImperial.Checked)
            {
                TabPanel.MainInstance.ActiveTab.MapConfiguration.MeasurementSystem = EMeasurementSystem.Imperial;
            }
        }

        private void unitDecimalsNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (_active)
            {
                // The write goes to whichever tab is active at the moment of the change.
                TabPanel.MainInstance.ActiveTab.MapConfiguration.MeasurementDecimalDigits = (int)unitDecimalsNumericUpDown.Value;
            }
        }

        #endregion
    }
}
