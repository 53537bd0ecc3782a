/*
 * Edits the value-label settings on the active tab's ChartConfiguration: visibility, orientation,
 * decimals, font family and font size. The constructor copies the configuration into the controls
 * and then sets active to true. Only the font-combo and key-up handlers check active. The
 * checkbox, radio and decimals handlers also write back while the constructor is setting their
 * controls. The size track bar commits on mouse or key release, not while dragging. Automatic
 * orientation is worked out from the chart type by getValueLabelAxisOrientation.
 */
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls
{
    public partial class ChartStyleValueLabels: UserControl
    {

        /// <summary>
        /// False while the constructor runs. It gates fontPickerComboBox1_SelectedIndexChanged and
        /// trackBar1_KeyUp.
        /// </summary>
        private bool active;
        
        public ChartStyleValueLabels()
        {
            InitializeComponent();
            // Any exception thrown during setup skips the rest of it silently, leaving designer
            // defaults. active is still set afterwards.
            try
            {

                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa

                // The orientation radios, decimals box and font picker are enabled only when
                // labels are drawn. drawValueLabels_CheckedChanged repeats the same block.
                if (config.DrawValueLabels)
                {
                    drawValueLabels.Checked = true;
                    rdoValueLabelOrA.Enabled = true;
                    rdoValueLabelOrV.Enabled = true;
                    rdoValueLabelOrH.Enabled = true;
                    numericUpDown1.Enabled = true;
                    fontPickerComboBox1.Enabled = true;
                }
                else
                {
                    drawValueLabels.Checked = false;
                    rdoValueLabelOrA.Enabled = false;
                    rdoValueLabelOrV.Enabled = false;
                    rdoValueLabelOrH.Enabled = false;
                    numericUpDown1.Enabled = false;
                    fontPickerComboBox1.Enabled = false;
                }

                // Automatic mode also overwrites the stored orientation with the one derived from
                // the current chart type, so the two agree when the panel opens.
                if (config.ValueLabelAutomaticOrientation)
                {
                    rdoValueLabelOrA.Checked = true;
                    config.ValueLabelOrientation = this.getValueLabelAxisOrientation();
                }
                else if (config.ValueLabelOrientation == System.Windows.Forms.Orientation.Horizontal)
                {
                    rdoValueLabelOrH.Checked = true;
                }
                else if (config.ValueLabelOrientation == System.Windows.Forms.Orientation.Vertical)
                {
                    rdoValueLabelOrV.Checked = true;
                }

                // The designer limits decimals to 0–6. A stored value outside that range throws
                // and ends setup through the catch.
                numericUpDown1.Value = config.ValueLabelDecimals;

                fontPickerComboBox1.SetDefaultFontFamily(config.ValueLabelFont.FontFamily.Name);
                infoFontSize.Text = config.ValueLabelFont.Size.ToString();
                // The cast truncates, so a 10.5-point font puts the slider at 10 while the label
                // still reads 10.5. The slider's range is 5–25.
                trackBar1.Value = (int)config.ValueLabelFont.Size;
            }
            catch { }
            active = true;
        }

        /// <summary>
        /// Bar types give Horizontal and column types give Vertical. Any other type falls back to
        /// Horizontal; for example, ColumnStacked gives Vertical and Pie gives Horizontal.
        /// </summary>
        private Orientation getValueLabelAxisOrientation()
        {
            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa

            if (config.ChartType == ChartType.BarClustred || config.ChartType == ChartType.BarGant || config.ChartType == ChartType.BarStacked)
            {
                return System.Windows.Forms.Orientation.Horizontal;
            }
            else if (config.ChartType == ChartType.ColumnClustred || config.ChartType == ChartType.ColumnGant || config.ChartType == ChartType.ColumnStacked)
            {
                return System.Windows.Forms.Orientation.Vertical;
            }
            else
            {
                return System.Windows.Forms.Orientation.Horizontal;
            }
        }

        private void drawValueLabels_CheckedChanged(object sender, EventArgs e)
        {
            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa

            config.DrawValueLabels = drawValueLabels.Checked;

            // Assigning Checked its current value does not raise CheckedChanged again, so this
            // handler does not recurse.
            if (config.DrawValueLabels)
            {
                drawValueLabels.Checked = true;
                rdoValueLabelOrA.Enabled = true;
                rdoValueLabelOrV.Enabled = true;
                rdoValueLabelOrH.Enabled = true;
                numericUpDown1.Enabled = true;
                fontPickerComboBox1.Enabled = true;
            }
            else
            {
                drawValueLabels.Checked = false;
                rdoValueLabelOrA.Enabled = false;
                rdoValueLabelOrV.Enabled = false;
                rdoValueLabelOrH.Enabled = false;
                numericUpDown1.Enabled = false;
                fontPickerComboBox1.Enabled = false;
            }
        }

        private void rdoValueLabelOrA_CheckedChanged(object sender, EventArgs e)
        {
            // Only the radio being checked writes. Choosing automatic also stores the derived
            // orientation right away.
            if (rdoValueLabelOrA.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.ValueLabelAutomaticOrientation = true;
                config.ValueLabelOrientation = this.getValueLabelAxisOrientation();
            }
        }

        private void rdoValueLabelOrV_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoValueLabelOrV.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.ValueLabelAutomaticOrientation = false;
                config.ValueLabelOrientation = System.Windows.Forms.Orientation.Vertical;
            }
        }

        private void rdoValueLabelOrH_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoValueLabelOrH.Checked)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.ValueLabelAutomaticOrientation = false;
                config.ValueLabelOrientation = Orientation.Horizontal;
            }
        }

        private void actionFontBrowse_Click(object sender, EventArgs e)
        {
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
            // Decimals arrive as a decimal and are stored as an int. The designer sets 0–6.
            config.ValueLabelDecimals = (int)numericUpDown1.Value;
        }

        private void fontPickerComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (active)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                // Only the family changes; the current size is kept.
                config.ValueLabelFont = new Font(fontPickerComboBox1.SelectedFontFamily, config.ValueLabelFont.Size);
            }
        }

        /// <summary>
        /// Set on mouse down over the track bar, so a mouse-up commits the size only after a press
        /// that began there.
        /// </summary>
        private bool tsMouseDown;

        private void trackBar1_MouseUp(object sender, MouseEventArgs e)
        {
            if (tsMouseDown)
            {
                tsMouseDown = false;
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                // The new font keeps the stored family name and takes the slider value as its
                // size. The style is not passed, so a slider at 12 gives a regular 12-point font
                // and the label reads "12".
                config.ValueLabelFont = new System.Drawing.Font(config.ValueLabelFont.Name, trackBar1.Value);
                infoFontSize.Text = trackBar1.Value.ToString();
            }
        }

        private void trackBar1_MouseDown(object sender, MouseEventArgs e)
        {
            tsMouseDown = true;
        }

        /// <summary>
        /// Keyboard changes commit on each key release, once construction has finished.
        /// </summary>
        private void trackBar1_KeyUp(object sender, KeyEventArgs e)
        {
            if (active)
            {
                ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration; // Get chart configurationa
                config.ValueLabelFont = new System.Drawing.Font(config.ValueLabelFont.Name, trackBar1.Value);
                infoFontSize.Text = trackBar1.Value.ToString();
            }
        }
    }
}
