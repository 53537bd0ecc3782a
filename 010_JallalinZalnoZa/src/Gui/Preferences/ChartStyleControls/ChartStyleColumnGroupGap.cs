/*
 * Binds a 0–9 track bar to the active tab's chart Gap in tenths, with its caption chosen for
 * columns or bars.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    public partial class ChartStyleColumnGroupGap : UserControl {


        public ChartStyleColumnGroupGap(bool column) {
            InitializeComponent();

            var chartConfig = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            
            grpBarGap.Text = column ? "Column group gap" : "Bar group gap";
            // Setting Value here does not raise Scroll, so opening the panel never writes back to
            // the configuration.
            trkBarGap.Value = (int)(chartConfig.Gap * 10);

        }

        private void trkBarGap_Scroll(object sender, EventArgs e) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Gap = (float)trkBarGap.Value / 10.0f;
        }
    }
}
