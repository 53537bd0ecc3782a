/*
 * Binds the legend options of the active tab's chart configuration to the controls of this panel.
 * The constructor reads every value from TabPanel.MainInstance.ActiveTab.ChartConfiguration into
 * the controls, and each event handler then writes a single control's value straight back into
 * that configuration's Legend (or DrawLegend), so the configuration is the only state kept.
 * Pattern size and font size are linked: the font size sets a lower bound on the pattern size
 * through calcPatternSizeBasedOnFontSize. The small gray panel1 works as a picker for a custom
 * legend position, stored as X and Y percentages from 0 to 100 and mirrored in tbPosX and tbPosY.
 */
namespace Jallalin.ZalnoZa.Gui.Preferences
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DataView.ChartEssentials;
    using DataView.ChartTypes;
    using Design.DesignLibraries;
    using Gui.Controls;
    using Gui.TabElements;

    public partial class LegendPanel : OptionsPanel
    {
        /// <summary>
        /// Becomes true only at the end of the constructor; handlers that check it skip the change
        /// events raised while the constructor fills the controls, so those fill-ins are not
        /// written back into the configuration.
        /// </summary>
        bool initialized = false;

        public LegendPanel()
        {
            InitializeComponent();

            // Suspended stays true while the controls are filled; the position text boxes ignore
            // their TextChanged events while it is set.
            Suspended = true;

            // If this turns the box on, chkDraw_CheckedChanged runs at once and also loads the
            // custom position, rows, columns and background, and checks rdoCustom when the
            // alignment is Custom, which the switch below has no case for.
            chkDraw.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend;
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment)
            {
                case LegendAlignment.Top:
                    rdoTop.Checked = true;
                    break;
                case LegendAlignment.Right:
                    rdoRight.Checked = true;
                    break;
                case LegendAlignment.Bottom:
                    rdoBottom.Checked = true;
                    break;
                case LegendAlignment.Left:
                    rdoLeft.Checked = true;
                    break;
                case LegendAlignment.BottomRight:
                    rdoBottomRight.Checked = true;
                    break;
            }
            // The track bar counts half steps, so a stored PatternSize of 1.5 becomes 3 and the
            // label shows 1.5; the bar's 2 to 8 range covers pattern sizes 1 to 4.
            patternSize.Value = (int) (TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize / 0.5);
            patternSizeLabel.Text
                = (patternSize.Value * 0.5).ToString();
            invertedSorting.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.Inverted;
            clipText.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipText;
            // The spinner's minimum is 1, so a stored count of 0 is shown as 1; the initialized
            // guard in its handler keeps that 1 from being written back.
            clipTextNumericUpDown.Value =
                Math.Max(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipTextNumChars,
                    clipTextNumericUpDown.Minimum);
            // The box reads as "display calculation", so it shows the inverse of HideCalculation.
            chkHideCalculation.Checked = !TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.HideCalculation;
            chkTop.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopSort;
            spinnerTop.Value = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopCount;

            // Same enable rules as chkDraw_CheckedChanged: when the legend is off, its dependent
            // options are greyed out, and spinnerTop is on only while chkTop is checked.
            if (chkDraw.Checked)
            {
                invertedSorting.Enabled = true;
                grpAlign.Enabled = true;
                grpSize.Enabled = true;
                clipText.Enabled = true;
                chkTop.Enabled = true;
                if (chkTop.Checked)
                {
                    spinnerTop.Enabled = true;
                }
                else
                {
                    spinnerTop.Enabled = false;
                }

                chkBackground.Enabled = true;
            }
            else
            {
                invertedSorting.Enabled = false;
                grpAlign.Enabled = false;
                grpSize.Enabled = false;
                clipText.Enabled = false;
                chkTop.Enabled = false;
                spinnerTop.Enabled = false;
                chkBackground.Enabled = false;
            }

            // A TabSlave shows its Parent's legend font read-only and cannot change it here.
            if (TabPanel.MainInstance.ActiveTab is TabSlave)
            {
                fontGroupBox.Enabled = false;
                fontNameFontPickerComboBox.SetDefaultFontFamily(((TabSlave) TabPanel.MainInstance.ActiveTab).Parent.ChartConfiguration.Legend.FontName);
                // The stored font size is a scale factor: 1.2 becomes track value 12 and is shown
                // as "120%"; the bar's 5 to 20 range covers factors 0.5 to 2.0.
                fontSizeTrackBar.Value = (int) (((TabSlave) TabPanel.MainInstance.ActiveTab).Parent.ChartConfiguration.Legend.FontSize * 10);
                infoFontSize.Text = (fontSizeTrackBar.Value * 10) +"%";
            }
            else
            {
                fontNameFontPickerComboBox.SetDefaultFontFamily(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName);
                fontSizeTrackBar.Value = (int)(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontSize * 10);
                infoFontSize.Text = (fontSizeTrackBar.Value * 10) + "%";
            }

            initialized = true;

            Suspended = false;
        }

        public override void ConfigurationChanged()
        {
            Suspended = true;

            Suspended = false;
        }

        private void chkDraw_CheckedChanged(object sender, EventArgs e)
        {
            // Unlike most handlers here, this one runs during construction too, so the dependent
            // controls below are loaded from the configuration whenever the box becomes checked.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend = chkDraw.Checked;

            if (chkDraw.Checked)
            {
                invertedSorting.Enabled = true;
                grpAlign.Enabled = true;
                grpSize.Enabled = true;
                clipText.Enabled = true;
                chkTop.Enabled = true;
                if (chkTop.Checked)
                {
                    spinnerTop.Enabled = true;
                }
                else
                {
                    spinnerTop.Enabled = false;
                }

                chkBackground.Enabled = true;

                // Only Bottom and Custom are re-selected here; other alignments keep whatever
                // radio button is already checked.
                switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment)
                {
                    case LegendAlignment.Bottom:
                        rdoBottom.Checked = true;
                        break;
                    case LegendAlignment.Custom:
                        rdoCustom.Checked = true;
                        break;
                }
                tbPosX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.X.ToString();
                tbPosY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.Y.ToString();
                spinnerRows.Value = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomRows;
                spinnerColumns.Value = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomColumns;
                chkBackground.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendBackground;
            }
            else
            {
                invertedSorting.Enabled = false;
                grpAlign.Enabled = false;
                grpSize.Enabled = false;
                clipText.Enabled = false;
                chkTop.Enabled = false;
                spinnerTop.Enabled = false;

                chkBackground.Enabled = false;
            }
        }

        private void rdoTop_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the previous radio button also raises CheckedChanged, so each alignment
            // handler writes only when its own button becomes checked.
            if (rdoTop.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Top;
            }
        }

        private void rdoRight_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoRight.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Right;
            }
        }

        private void rdoBottom_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoBottom.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Bottom;
            }
        }

        private void rdoLeft_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoLeft.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Left;
            }
        }

        /* ********************************
         * PATTERN SIZE
         */

        private void patternSize_Scroll(object sender, EventArgs e)
        {
            // The lower bound comes from the current font percentage; at 150% it is 4, so the bar
            // cannot stay below a pattern size of 2.
            int minValuePatternSize = calcPatternSizeBasedOnFontSize(fontSizeTrackBar.Value * 10);
            var value = patternSize.Value;
            if (value < minValuePatternSize)
            {
                value = minValuePatternSize;
            }
            patternSizeLabel.Text
                = (value / 2d).ToString();
            // The configuration keeps the real size, half the bar value: value 5 stores 2.5.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize
                = value / 2f;
            
            // Pushes the clamped value back so the thumb jumps to the lower bound when dragged
            // below it.
            patternSize.Value = value;
        }

        /* ********************************
         * INVERTED SORTING
         */

        private void invertedSorting_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.Inverted = invertedSorting.Checked;
        }

        private void clipText_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipText = clipText.Checked;
            // The character count can only be edited while clipping is on; its stored value is
            // kept either way.
            clipTextNumericUpDown.Enabled = clipText.Checked;
        }

        private void chkTop_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopSort = chkTop.Checked;

            if (chkTop.Checked)
            {
                spinnerTop.Enabled = true;
            }
            else
            {
                spinnerTop.Enabled = false;
            }
        }

        /* ********************************
         * COUNT TOP
         */

        private void spinnerTop_ValueChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopCount = (int)spinnerTop.Value;
        }

        /* ********************************
         * CUSTOM
         */

        private void setCustomPoint(int x, int y)
        {
            // Both coordinates are percentages of the chart area; the redraw moves the marker on
            // panel1.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint = new Point(x, y);
            panel1.Invalidate();
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Picking a point switches to Custom alignment first; checking rdoCustom stores that
            // through rdoCustom_CheckedChanged.
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment != LegendAlignment.Custom)
            {
                rdoCustom.Checked = true;
            }

            // Converts the click to a percentage of the panel size: x = 59 on the 118-pixel-wide
            // panel gives 50.
            var percentageX = (int)Math.Round(e.X / (float)panel1.Width * 100);
            var percentageY = (int)Math.Round(e.Y / (float)panel1.Height * 100);

            setCustomPoint(percentageX, percentageY);

            // Writing the text boxes raises their TextChanged handlers, which parse these same
            // numbers and store the same point again.
            tbPosY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.Y.ToString();
            tbPosX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.X.ToString();
        }

        /// <summary>
        /// Typing a value stores it without changing the alignment; the point only has an effect on
        /// the marker while the alignment is Custom.
        /// </summary>
        private void tbPosX_TextChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            if (Suspended)
            {
                return;
            }

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            var xValue = config.Legend.LegendPoint.X;
            // TryParse sets xValue to 0 on failure, so it is reset to the stored X; text such as
            // "abc" leaves the position unchanged.
            if (!int.TryParse(tbPosX.Text, out xValue))
            {
                xValue = config.Legend.LegendPoint.X;
            }

            // Clamps to the 0 to 100 percentage range: "150" stores 100 and "-5" stores 0.
            if (xValue > 100)
            {
                xValue = 100;
            }
            else if (xValue < 0)
            {
                xValue = 0;
            }

            setCustomPoint(xValue, config.Legend.LegendPoint.Y);
        }

        private void tbPosY_TextChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }

            if (Suspended)
            {
                return;
            }

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            var yValue = config.Legend.LegendPoint.Y;
            // Same rules as for X: unparsable text keeps the stored Y, and the result is clamped
            // to 0 to 100.
            if (!int.TryParse(tbPosY.Text, out yValue))
            {
                yValue = config.Legend.LegendPoint.Y;
            }

            if (yValue > 100)
            {
                yValue = 100;
            }
            else if (yValue < 0)
            {
                yValue = 0;
            }

            setCustomPoint(config.Legend.LegendPoint.X, yValue);

        }

        /// <summary>
        /// Replaces whatever was typed with the stored value when focus leaves, so "150" is shown
        /// as 100 afterwards.
        /// </summary>
        private void tbPosY_Leave(object sender, EventArgs e)
        {
            tbPosY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.Y.ToString();
        }

        private void tbPosX_Leave(object sender, EventArgs e)
        {
            tbPosX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.X.ToString();
        }

        /// <summary>
        /// Draws the custom position as a red corner mark, two 4-pixel lines running right and down
        /// from the point; for any other alignment the panel is cleared to its gray background,
        /// which hides the mark.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            if (config.Legend.LegendAlignment == LegendAlignment.Custom)
            {
                Pen pn = new Pen(Brushes.Red, 1);

                // Maps the stored percentages back to pixels: X = 50 on a 118-pixel-wide panel
                // gives 59.
                Point currentpoint = new Point((int)Math.Round(config.Legend.LegendPoint.X / 100f * panel1.Width), (int)Math.Round(config.Legend.LegendPoint.Y / 100f * panel1.Height));
                e.Graphics.DrawLine(pn, currentpoint.X, currentpoint.Y, currentpoint.X + 4, currentpoint.Y);
                e.Graphics.DrawLine(pn, currentpoint.X, currentpoint.Y, currentpoint.X, currentpoint.Y + 4);
            }
            else
            {
                e.Graphics.Clear(Color.FromArgb(224, 224, 224));
            }
        }

        private void rdoCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoCustom.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Custom;
            }

            // Repaints on both check and uncheck, so the marker appears and disappears with the
            // Custom choice.
            panel1.Invalidate();
        }

        private void rdoBottomRight_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoBottomRight.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment
                    = LegendAlignment.BottomRight;
            }
        }

        /// <summary>
        /// Designer text tells users that 0 rows or columns means automatic; the value is stored as
        /// given.
        /// </summary>
        private void spinnerRows_ValueChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomRows = (int)spinnerRows.Value;
        }

        private void spinnerColumns_ValueChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomColumns
                = (int)spinnerColumns.Value;
        }

        private void chkBackground_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendBackground = chkBackground.Checked;
        }

        /* ********************************
         * FONT
         */

        private void fontSizeTrackBar_Scroll(object sender, EventArgs e)
        {
            // The bar value is a tenth of the scale factor, so 15 stores 1.5 and shows "150%".
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontSize = fontSizeTrackBar.Value / 10f;
            infoFontSize.Text = (fontSizeTrackBar.Value * 10) + "%";

            // Changing the font always resets the pattern to the smallest size allowed for the new
            // font, dropping any larger size chosen before: at 200% the pattern becomes 6 / 2 = 3.
            var minValuePatternSize = calcPatternSizeBasedOnFontSize(fontSizeTrackBar.Value * 10);
            patternSizeLabel.Text
                = (minValuePatternSize / 2d).ToString();
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize
                = minValuePatternSize / 2f;
            patternSize.Value = minValuePatternSize;
        }

        /// <summary>
        /// Takes the font size as a percentage and returns the lowest pattern track value:
        /// floor(max(0.04 × p − 2, 2)). For example 100 gives 2, 150 gives 4 and 200 gives 6, so
        /// across the font bar's 50% to 200% the result stays within the pattern bar's range of 2
        /// to 8.
        /// </summary>
        private int calcPatternSizeBasedOnFontSize(int valueFontSizeTrackBar)
        {
            return (int)Math.Floor(Math.Max((0.04) * valueFontSizeTrackBar - 2, 2));
        }

        private void fontNameFontPickerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName
                = fontNameFontPickerComboBox.SelectedFontFamily.Name;
        }

        private void resetFontButton_Click(object sender, EventArgs e)
        {
            // Restores the font name from the loaded chart design and shows it in the picker.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName
                = ChartViewDesign.LoadDesign().FontName;
            fontNameFontPickerComboBox.SetDefaultFontFamily(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName);

            // Resets the scale to 1, shown as 100%, and the pattern to size 1 (bar value 2), the
            // matching lower bound for 100%.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontSize = 1f;
            fontSizeTrackBar.Value = 10;
            infoFontSize.Text = (fontSizeTrackBar.Value * 10) + "%";

            patternSizeLabel.Text = "1";
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize = 1f;
            patternSize.Value = 2;
        }

        private void clipTextNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Skips the value set in the constructor, so a stored count of 0 is not replaced by
            // the spinner's minimum of 1.
            if (!initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipTextNumChars = (int)clipTextNumericUpDown.Value;
        }

        private void chkHideCalculation_CheckedChanged(object sender, EventArgs e)
        {
            // Skips the constructor's own assignment; once the panel is set up, the checked state
            // is stored inverted, matching how the constructor reads it.
            if (!initialized)
            {
                return;
            }

            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.HideCalculation = !chkHideCalculation.Checked;
        }
    }
}
