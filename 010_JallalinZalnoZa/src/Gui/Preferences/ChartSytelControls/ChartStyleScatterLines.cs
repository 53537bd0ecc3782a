/*
 * Sets the active tab's default scatter drawing style from two radio buttons. Scatter stores no
 * line with circle markers, and Lines stores a solid line with no markers. The buttons only push a
 * choice into the configuration and are never loaded from it.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls {
    public partial class ChartStyleScatterLines : UserControl {
        private bool initialized;
        /// <summary>
        /// Set only after InitializeComponent, so events raised during designer setup don't touch
        /// the configuration.
        /// </summary>
        public ChartStyleScatterLines() {
            InitializeComponent();
            initialized = true;
        }

        private void rdMarkers_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            var conf = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            conf.DefaultScatterLineType = LineTypeType.None;
            conf.DefaultScatterMarkerType = LineMarkerType.Circle;
        }

        private void rdLines_CheckedChanged(object sender, EventArgs e) {
            if (!initialized) {
                return;
            }
            var conf = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            conf.DefaultScatterLineType = LineTypeType.Solid;
            conf.DefaultScatterMarkerType = LineMarkerType.None;
        }
    }
}
