/*
 * Edits the pie-chart settings stored on the active tab's ChartConfiguration. The constructor
 * copies the stored values into the controls, fills the start combo from PieStartType, and sets
 * init to true last. Every handler returns early while init is false, so the constructor's own
 * assignments are not written back. After that, each user change writes straight into the
 * configuration, which is fetched again from TabPanel.MainInstance.ActiveTab on every event. The
 * gap size is stored as a float and shown on the track bar multiplied by 1000.
 */
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls
{
    public partial class ChartStylePieOptions : UserControl
    {
        public ChartStylePieOptions()
        {
            InitializeComponent();

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa

            pieChartDynamicStart.Checked = config.PieChartDynamicStart;
            pieChartDrawGap.Checked = config.PieChartUseGap;
            // A gap of zero or less counts as unset and shows as 5. Otherwise the stored float is
            // scaled to the track bar's integers, so 0.007 becomes 7.
            if (config.PieChartGapSize <= 0.0f)
                pieChartGapSize.Value = 5;
            else
                pieChartGapSize.Value = (int)Math.Round(config.PieChartGapSize * 1000.0f);
            // The size slider is usable only while the gap is drawn. The same rule is applied
            // again in pieChartDrawGap_CheckedChanged.
            if (pieChartDrawGap.Checked)
                pieChartGapSize.Enabled = true;
            else
            {
                pieChartGapSize.Enabled = false;
            }

            // Only PieSuper changes the radio pair. Any other chart type leaves rdoPie checked, as
            // the designer set it.
            if (config.ChartType == ChartType.PieSuper)
                rdoSuperPie.Checked = true;

            if (config.PieChartCounterClockwise)
                rbCCW.Checked = true;
            else
                rbCW.Checked = true;

            // Each enum value becomes an item whose Tag holds the value. When it matches the
            // stored start, Count - 1 selects the item just added. If none matches, nothing is
            // selected.
            foreach (PieStartType start in Enum.GetValues(typeof(PieStartType)))
            {
                cbStartAt.Items.Add(new ComboBoxObjectItem(start.ToString(), start));
                if (config.PieChartStart == start)
                    cbStartAt.SelectedIndex = cbStartAt.Items.Count - 1;
            }

            // Set after all control assignments, so the change events they raise above are
            // ignored.
            init = true;

        }

        /// <summary>
        /// False until the constructor finishes. Every handler in this class checks it first.
        /// </summary>
        private bool init;

        #region GUI

        private void rdoPie_CheckedChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

           // CheckedChanged fires for both the radio that was cleared and the one that was
           // checked. Only the checked one writes, so ChartType is set once per switch.
           if (rdoPie.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.ChartType = ChartType.Pie;
            }
        }

        private void rdoSuperPie_CheckedChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

            if (rdoSuperPie.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.ChartType = ChartType.PieSuper;
            }
        }

        private void pieChartDynamicStart_CheckedChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
            config.PieChartDynamicStart = pieChartDynamicStart.Checked;

        }

        private void pieChartDrawGap_CheckedChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
            config.PieChartUseGap = pieChartDrawGap.Checked;
            // Turning the gap off only disables the slider. PieChartGapSize keeps its last value.
            if (pieChartDrawGap.Checked)
                pieChartGapSize.Enabled = true;
            else
            {
                pieChartGapSize.Enabled = false;
            }
        }

        private void pieChartGapSize_Scroll(object sender, EventArgs e)
        {
            if (!init)
                return;

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
            // Reverses the constructor's scaling: a slider value of 7 is stored as 0.007f.
            config.PieChartGapSize = pieChartGapSize.Value / 1000.0f;
        }

        #endregion

        private void rbCW_CheckedChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

            // As with the pie radios, only the newly checked direction writes, setting
            // PieChartCounterClockwise to false.
            if (rbCW.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.PieChartCounterClockwise = false;
            }
        }

        private void rbCCW_CheckedChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

            if (rbCCW.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.PieChartCounterClockwise = true;
            }
        }

        private void cbStartAt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!init)
                return;

            // The Tag put there in the constructor is cast back to PieStartType. A null or
            // non-matching selection leaves the configuration unchanged.
            ComboBoxObjectItem cbo = cbStartAt.SelectedItem as ComboBoxObjectItem;
            if (cbo != null)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.PieChartStart = (PieStartType)cbo.Tag;
            }
        }
    }
}
