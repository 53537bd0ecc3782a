/*
 * Lets the user set the active tab's chart InlineGap with a 0–9 track bar, one step per tenth, so
 * step 3 means 0.3.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    public partial class ChartStyleColumnGap : UserControl {

        public ChartStyleColumnGap(bool column) {
            InitializeComponent();

            var chartConfig = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            if(column)
                grpInlineGap.Text = "Column gap";
            else
                grpInlineGap.Text = "Bar gap";
            

            // Truncates, so 0.35 shows as 3; a gap outside 0–0.9 falls outside the track range and
            // the assignment throws.
            trkInlinegap.Value = (int)(chartConfig.InlineGap * 10);

            
        }

        private void trkInlinegap_Scroll(object sender, EventArgs e) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.InlineGap = (float)trkInlinegap.Value / 10.0f;
        }
    }
}
