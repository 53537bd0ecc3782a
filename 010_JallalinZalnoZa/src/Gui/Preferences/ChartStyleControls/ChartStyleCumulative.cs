/*
 * Check box bound to the active tab's CumulativeChart flag that raises CheckedChange after each
 * toggle so a parent can react.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    public partial class ChartStyleCumulative : UserControl {
        public event ChartStyleCheckedHandle CheckedChange;

        public bool Checked {
            get { return checkBox1.Checked; }
            set { checkBox1.Checked = value; }
        }

        public ChartStyleCumulative() {
            InitializeComponent();

            // Any failure reading the configuration is swallowed, leaving the box unchecked and
            // enabled.
            try {
                if(TabPanel.MainInstance.ActiveTab.ChartConfiguration.CumulativeChart)
                    checkBox1.Checked = true;
                else
                    checkBox1.Checked = false;

                // Disables the box when the current chart reports it cannot be cumulative, while
                // still showing the stored flag.
                if(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Chart.Cumulativable == false)
                    checkBox1.Enabled = false;
            } catch(Exception) {

            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.CumulativeChart = checkBox1.Checked;
            // Runs after the configuration is written, so listeners see the new value; during
            // construction nobody is subscribed yet.
            CheckedChange?.Invoke(this, checkBox1.Checked);
        }
    }
}
