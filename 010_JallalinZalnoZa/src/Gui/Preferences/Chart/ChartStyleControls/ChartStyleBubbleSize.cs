/*
 * Keeps a track bar from 10 to 300 and its percent label in step with the active tab's chart
 * configuration. ConfigurationChanged reads BubbleScale into the bar, and moving the bar writes
 * the value back once the constructor has finished.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.Preferences.Chart.ChartStyleControls
{
    /// <summary>
    /// Size of the bubbles (XY chart) and boxes (cost of supply) in percent of the normal size;
    /// each change is written straight to the active tab's chart configuration.
    /// </summary>
    public class ChartStyleBubbleSize : ChartStyleControl
    {
        private readonly GroupBox groupBox;
        private readonly TrackBar trackSize;
        private readonly Label lblValue;
        /// <summary>
        /// This is false while the constructor loads the current scale, so that loading does not
        /// write the value straight back into the configuration.
        /// </summary>
        private bool initialized;

        public ChartStyleBubbleSize()
        {
            groupBox = new GroupBox { Text = "Bubble size", Location = new Point(3, 3), Size = new Size(265, 64) };
            trackSize = new TrackBar { Minimum = 10, Maximum = 300, TickFrequency = 10, Location = new Point(6, 18), Size = new Size(200, 40) };
            lblValue = new Label { Location = new Point(210, 24), Size = new Size(50, 20) };
            trackSize.ValueChanged += trackSize_ValueChanged;
            groupBox.Controls.Add(trackSize);
            groupBox.Controls.Add(lblValue);
            Controls.Add(groupBox);
            Size = new Size(271, 70);
            ConfigurationChanged();
            initialized = true;
        }

        public override void ConfigurationChanged()
        {
            // BubbleScale is rounded and clamped to the bar's range: 5.6 becomes 6 and then 10,
            // and 450 becomes 300. After construction, a call that changes the bar's value raises
            // ValueChanged, which writes the clamped value back.
            int value = (int)Math.Round(TabPanel.MainInstance.ActiveTab.ChartConfiguration.BubbleScale);
            trackSize.Value = Math.Max(trackSize.Minimum, Math.Min(trackSize.Maximum, value));
            lblValue.Text = trackSize.Value + " %";
        }

        private void trackSize_ValueChanged(object sender, EventArgs e)
        {
            lblValue.Text = trackSize.Value + " %";
            if (initialized)
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.BubbleScale = trackSize.Value;
        }
    }
}
