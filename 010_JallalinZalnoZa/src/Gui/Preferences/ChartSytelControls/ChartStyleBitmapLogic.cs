/*
 * Binds the two bitmap-logic checkboxes to the active tab's chart configuration.
 * ConfigurationChanged copies the stored flags into the boxes while initialized is cleared, so the
 * CheckedChanged events raised by those assignments return early instead of writing the values
 * back. Later user clicks store the box state straight into the configuration. The bottom-point
 * box is shown only for XyBox charts.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.Preferences.Chart.ChartStyleControls;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls {
    public partial class ChartStyleBitmapLogic : ChartStyleControl {
        /// <summary>
        /// Stays false until the first ConfigurationChanged call, so clicks made before then are
        /// not stored.
        /// </summary>
        private bool initialized;

        public ChartStyleBitmapLogic() {
            InitializeComponent();
        }

        public override void ConfigurationChanged() {
            initialized = false;
            ChartConfiguration conf = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            chkAlternateLogic.Checked = conf.UseAlternateBitmapLogic;
            cbXyBottom.Checked = conf.UseBottomPointBitmapLogic;
            if (conf.ChartType == ChartType.XyBox) {
                cbXyBottom.Visible = true;
            } else {
                cbXyBottom.Visible = false;
            }

            initialized = true;
        }

        private void chkAlternateLogic_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseAlternateBitmapLogic = chkAlternateLogic.Checked;
        }

        private void cbXyBottom_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.UseBottomPointBitmapLogic = cbXyBottom.Checked;
        }
    }
}
