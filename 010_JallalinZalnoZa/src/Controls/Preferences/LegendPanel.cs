/*
 * Edits the legend settings of the active tab's chart configuration through a preferences panel.
 * The constructor copies the stored values into the controls; after that, each event handler
 * writes its control's new value straight back into
 * TabPanel.MainInstance.ActiveTab.ChartConfiguration, mostly into its Legend. The initialized flag
 * and the inherited Suspended flag keep some handlers from writing while the controls are being
 * filled. Font size and pattern size are linked: moving the font slider resets the pattern size,
 * and the pattern slider cannot go below a minimum set by the font size. A custom legend position
 * is stored as percentages of the small preview panel. It can be set by clicking that panel or by
 * typing into the X/Y boxes, and the panel draws a red corner mark at that spot.
 */
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.Preferences;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Jallalin.ZalnoZa.Controls.Preferences
{
    public class LegendPanel : OptionsPanel
    {
        /// <summary>
        /// Stays false until the constructor has loaded every control, so the handlers that check
        /// it skip the events raised during loading.
        /// </summary>
        private bool initialized;
        private System.ComponentModel.IContainer components;
        private Label lblHeader;
        private CheckBox chkDraw;
        private GroupBox grpAlign;
        private RadioButton rdoRight;
        private RadioButton rdoLeft;
        private RadioButton rdoBottom;
        private RadioButton rdoTop;
        /// <summary>
        /// Preview area for the custom position; its clicks set the point and its Paint handler
        /// draws the marker.
        /// </summary>
        private Panel panel1;
        private CheckBox invertedSorting;
        private CheckBox clipText;
        private CheckBox showTop;
        private CheckBox chkTop;
        private NumericUpDown spinnerTop;
        private Label label2;
        private Label label1;
        private RadioButton rdoCustom;
        private Label label5;
        private Label label3;
        private NumericUpDown spinnerRows;
        private NumericUpDown spinnerColumns;
        private Label label4;
        private CheckBox chkBackground;
        private RadioButton rdoBottomRight;
        /// <summary>
        /// Holds the custom Y position as a whole percentage from 0 to 100 of the preview height;
        /// tbPosX does the same for X and width.
        /// </summary>
        private Gui.Controls.PreferenceTextBox tbPosY;
        private Gui.Controls.PreferenceTextBox tbPosX;
        private GroupBox fontGroupBox;
        private Label infoFontSize;
        private Label fontSizeLabel;
        /// <summary>
        /// Font size in tenths of the stored scale factor: range 5..20, meaning 50%..200%.
        /// </summary>
        private TrackBar fontSizeTrackBar;
        private Gui.Controls.FontPickerComboBox fontNameFontPickerComboBox;
        private Button resetFontButton;
        private Label fontLabel;
        private GroupBox grpSize;
        private Label patternSizeLabel;
        /// <summary>
        /// Pattern size in half units: range 2..8, meaning a stored PatternSize of 1.0 to 4.0.
        /// </summary>
        private TrackBar patternSize;
        private NumericUpDown clipTextNumericUpDown;
        private CheckBox chkHideCalculation;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LegendPanel()
        {
            InitializeComponent();

            this.Suspended = true;

            // Setting Checked raises chkDraw_CheckedChanged only if the value differs from the
            // current one. That handler is where the custom point, rows, columns and background
            // checkbox get loaded.
            this.chkDraw.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend;
            // Custom has no case here, so a Custom alignment leaves every radio button in this
            // group unchecked at this point.
            switch (TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment)
            {
                case LegendAlignment.Top:
                    this.rdoTop.Checked = true;
                    break;
                case LegendAlignment.Right:
                    this.rdoRight.Checked = true;
                    break;
                case LegendAlignment.Bottom:
                    this.rdoBottom.Checked = true;
                    break;
                case LegendAlignment.Left:
                    this.rdoLeft.Checked = true;
                    break;
                case LegendAlignment.BottomRight:
                    this.rdoBottomRight.Checked = true;
                    break;
            }
            // The stored float maps to track-bar steps of 0.5. For example, 2.5 becomes Value 5
            // and the label reads "2.5". TrackBar.Value throws ArgumentOutOfRangeException outside
            // 2..8, so the stored size must lie between 1.0 and 4.0.
            this.patternSize.Value = (int)(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize / 0.5);
            this.patternSizeLabel.Text = (this.patternSize.Value * 0.5).ToString();
            this.invertedSorting.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.Inverted;
            this.clipText.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipText;
            // Stored counts below the spinner minimum of 1 are raised to 1 (for example, 0 shows
            // as 1), because NumericUpDown throws for values outside its range. Only the lower end
            // is clamped.
            this.clipTextNumericUpDown.Value = Math.Max((decimal)TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipTextNumChars, this.clipTextNumericUpDown.Minimum);
            // The checkbox reads "Display Calculation type", so it is checked when HideCalculation
            // is false; its handler inverts the value the same way.
            this.chkHideCalculation.Checked = !TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.HideCalculation;
            this.chkTop.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopSort;
            this.spinnerTop.Value = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopCount;
            // The same enable/disable rule appears in chkDraw_CheckedChanged. Keep the two in
            // step, because this copy is needed when Checked does not change and the handler does
            // not run.
            if (this.chkDraw.Checked)
            {
                this.invertedSorting.Enabled = true;
                this.grpAlign.Enabled = true;
                this.grpSize.Enabled = true;
                this.clipText.Enabled = true;
                this.chkTop.Enabled = true;
                if (this.chkTop.Checked)
                {
                    this.spinnerTop.Enabled = true;
                }
                else
                {
                    this.spinnerTop.Enabled = false;
                }
                this.chkBackground.Enabled = true;
            }
            else
            {
                this.invertedSorting.Enabled = false;
                this.grpAlign.Enabled = false;
                this.grpSize.Enabled = false;
                this.clipText.Enabled = false;
                this.chkTop.Enabled = false;
                this.spinnerTop.Enabled = false;
                this.chkBackground.Enabled = false;
            }


            // A TabSlave shows its parent's font settings with the font group disabled, so those
            // settings cannot be edited from the slave's panel.
            if (TabPanel.MainInstance.ActiveTab is TabSlave)
            {
                this.fontGroupBox.Enabled = false;
                this.fontNameFontPickerComboBox.SetDefaultFontFamily(((TabSlave)TabPanel.MainInstance.ActiveTab).Parent.ChartConfiguration.Legend.FontName);
                // The factor is scaled by 10 for the slider: 1.2 becomes 12 and the label shows
                // "120%". Factors outside 0.5..2.0 would throw.
                this.fontSizeTrackBar.Value = (int)(((TabSlave)TabPanel.MainInstance.ActiveTab).Parent.ChartConfiguration.Legend.FontSize * 10);
                this.infoFontSize.Text = fontSizeTrackBar.Value * 10 + "%";
            }
            else
            {
                this.fontNameFontPickerComboBox.SetDefaultFontFamily(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName);
                this.fontSizeTrackBar.Value = (int)(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontSize * 10);
                this.infoFontSize.Text = fontSizeTrackBar.Value * 10 + "%";
            }

            // Set last, after every control has its value, so the guarded handlers start writing
            // only once loading is complete.
            initialized = true;
            this.Suspended = false;

        }

        /// <summary>
        /// Called after the configuration has changed (since this panel might be shown before the configuration is changed).
        /// </summary>
        public override void ConfigurationChanged()
        {
            // Only toggles Suspended. No control is reloaded from the configuration here.
            this.Suspended = true;

            this.Suspended = false;
        }

        // PRIVATE

        /// <summary>
        /// When the draw check is changed.
        /// </summary>
        private void chkDraw_CheckedChanged(object sender, System.EventArgs e)
        {
            // The flag is written before the enable states change, so the configuration follows
            // the checkbox even when the other controls are disabled.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.DrawLegend = this.chkDraw.Checked;
            if (this.chkDraw.Checked)
            {
                // Set enabled..
                this.invertedSorting.Enabled = true;
                this.grpAlign.Enabled = true;
                this.grpSize.Enabled = true;
                this.clipText.Enabled = true;
                this.chkTop.Enabled = true;
                if (this.chkTop.Checked)
                {
                    this.spinnerTop.Enabled = true;
                }
                else
                {
                    this.spinnerTop.Enabled = false;
                }
                this.chkBackground.Enabled = true;

                // Only Bottom and Custom re-check a radio button here. Any other alignment keeps
                // whichever button is already checked.
                LegendAlignment al = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment;
                switch (al)
                {
                    case LegendAlignment.Bottom:
                        rdoBottom.Checked = true;
                        break;
                    case LegendAlignment.Custom:
                        rdoCustom.Checked = true;
                        break;
                }
                // Writing these texts raises the tbPos TextChanged handlers. Once initialized,
                // they parse the text and store the same point again.
                tbPosX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.X.ToString();
                tbPosY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.Y.ToString();
                spinnerRows.Value = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomRows;
                spinnerColumns.Value = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomColumns;
                this.chkBackground.Checked = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendBackground;
            }
            else
            {
                // Set enabled..
                this.invertedSorting.Enabled = false;
                this.grpAlign.Enabled = false;
                this.grpSize.Enabled = false;
                this.clipText.Enabled = false;
                this.chkTop.Enabled = false;
                this.spinnerTop.Enabled = false;
                this.chkBackground.Enabled = false;
            }
        }

        /// <summary>
        /// When the Top radio button is selected (CheckedChange).
        /// </summary>
        private void rdoTop_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires on both the button being cleared and the one being checked. The
            // Checked test lets only the newly selected button write the alignment; the other
            // radio handlers work the same way.
            if (this.rdoTop.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Top;
            }
        }

        /// <summary>
        /// When the Right radio button is selected (CheckedChange).
        /// </summary>
        private void rdoRight_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rdoRight.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Right;
            }
        }

        /// <summary>
        /// When the Bottom radio button is selected (CheckedChange).
        /// </summary>
        private void rdoBottom_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rdoBottom.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Bottom;
            }
        }

        /// <summary>
        /// When the Left radio button is checked.
        /// </summary>
        private void rdoLeft_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rdoLeft.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Left;
            }
        }

        /// <summary>
        /// When the pattern size track bar is changed.
        /// </summary>
        private void patternSize_Scroll(object sender, System.EventArgs e)
        {
            // The font slider value times 10 gives a percentage, which sets a floor for the
            // pattern. At 150% the floor is 4 steps (2.0); at 100% it is 2 steps.
            int patternSizeMin = calcPatternSizeBasedOnFontSize(fontSizeTrackBar.Value * 10);
            int patternValue = patternSize.Value;
            // A drag below the floor snaps back to it. For example, Value 2 at a 150% font becomes
            // 4.
            if (patternValue < patternSizeMin)
            {
                patternValue = patternSizeMin;
            }
            this.patternSizeLabel.Text = ((double)patternValue / 2).ToString();
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize = ((float)patternValue / 2);
            // Setting Value in code raises ValueChanged, not Scroll, so this does not call the
            // handler again.
            this.patternSize.Value = patternValue;
        }

        private void invertedSorting_CheckedChanged(object sender, System.EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.Inverted = this.invertedSorting.Checked;
        }

        /// <summary>
        /// When the clip text check is changed.
        /// </summary>
        private void clipText_CheckedChanged(object sender, System.EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipText = this.clipText.Checked;
            // The character-count spinner is editable only while clipping is on.
            clipTextNumericUpDown.Enabled = clipText.Checked;
        }

        private void chkTop_CheckedChanged(object sender, System.EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopSort = this.chkTop.Checked;
            // The top-count spinner follows the checkbox. It is also disabled whenever the legend
            // is hidden.
            if (this.chkTop.Checked)
            {
                this.spinnerTop.Enabled = true;
            }
            else
            {
                this.spinnerTop.Enabled = false;
            }
        }

        /// <summary>
        /// When the spinner is changed.
        /// </summary>
        private void spinnerTop_ValueChanged(object sender, System.EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.TopCount = (int)this.spinnerTop.Value;
        }

        /// <summary>
        /// The point is stored as percentages. Invalidate makes panel1_Paint redraw the marker at
        /// the new spot.
        /// </summary>
        private void setCustomPoint(int x, int y)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint = new Point(x, y);
            this.panel1.Invalidate();
        }

        private void panel1_MouseClick(object sender, MouseEventArgs e)
        {
            // Checking rdoCustom raises rdoCustom_CheckedChanged, which sets the alignment to
            // Custom, before the point is stored.
            if (TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment != LegendAlignment.Custom)
            {
                // Change checked to custom radio button..
                rdoCustom.Checked = true;
            }

            // Converts pixels to whole percentages of the panel size. On the 118x52 panel, a click
            // at (59, 13) gives X 50 and Y 25.
            int xpos = (int)Math.Round(((float)e.X / (float)panel1.Width) * 100);
            int ypos = (int)Math.Round(((float)e.Y / (float)panel1.Height) * 100);
            setCustomPoint(xpos, ypos);

            // Updating the boxes raises their TextChanged handlers, which store the same values
            // again.
            tbPosY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.Y.ToString();
            tbPosX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.X.ToString();
        }

        private void tbPosX_TextChanged(object sender, System.EventArgs e)
        {
            // Skips edits made while loading or while Suspended is set, so text written by code
            // during those phases is not stored.
            if (!this.initialized) return;
            if (this.Suspended) return;

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            int xpos = config.Legend.LegendPoint.X;
            // TryParse sets xpos to 0 on failure, so the current X is restored. Empty or
            // non-numeric text keeps the stored value instead of moving the point to 0.
            if (!int.TryParse(tbPosX.Text, out xpos))
            {
                xpos = config.Legend.LegendPoint.X;
            }
            // Clamps to 0..100: "150" stores 100 and "-5" stores 0. The box keeps the typed text
            // until tbPosX_Leave rewrites it.
            if (xpos > 100)
            {
                xpos = 100;
            }
            else if (xpos < 0)
            {
                xpos = 0;
            }
            // Y is taken from the stored point, so only the X part changes.
            setCustomPoint(xpos, config.Legend.LegendPoint.Y);
        }

        private void tbPosY_TextChanged(object sender, System.EventArgs e)
        {
            if (!this.initialized) return;
            if (this.Suspended) return;

            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration;

            int ypos = config.Legend.LegendPoint.Y;
            // Same parsing and clamping as tbPosX_TextChanged, applied to Y while X is kept.
            if (!int.TryParse(tbPosY.Text, out ypos))
            {
                ypos = config.Legend.LegendPoint.Y;
            }
            if (ypos > 100)
            {
                ypos = 100;
            }
            else if (ypos < 0)
            {
                ypos = 0;
            }
            setCustomPoint(config.Legend.LegendPoint.X, ypos);
        }

        private void tbPosY_Leave(object sender, System.EventArgs e)
        {
            // Replaces whatever was typed with the stored, clamped value, so "150" shows as "100"
            // once focus leaves.
            tbPosY.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.Y.ToString();
        }

        private void tbPosX_Leave(object sender, System.EventArgs e)
        {
            tbPosX.Text = TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendPoint.X.ToString();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            ChartConfiguration config = TabPanel.MainInstance.ActiveTab.ChartConfiguration;
            // The marker is drawn only for Custom alignment; for any other alignment the panel is
            // cleared.
            if (config.Legend.LegendAlignment == LegendAlignment.Custom)
            {
                Pen pen = new Pen(Brushes.Red, 1);
                PointF cust = config.Legend.LegendPoint;
                // Converts the percentages back to pixels. X 50 on the 118-pixel width gives 59.
                Point pos = new Point((int)Math.Round((cust.X / 100f) * panel1.Width), (int)Math.Round((cust.Y / 100f) * panel1.Height));
                // Two 4-pixel lines, one going right and one going down from the point, form a
                // corner whose tip is the legend position.
                e.Graphics.DrawLine(pen, pos.X, pos.Y, pos.X + 4, pos.Y);
                e.Graphics.DrawLine(pen, pos.X, pos.Y, pos.X, pos.Y + 4);
            }
            else
            {
                // Clears to the same grey as the panel's designer BackColor, which hides any
                // earlier marker.
                e.Graphics.Clear(Color.FromArgb(224, 224, 224));
            }
        }

        private void rdoCustom_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoCustom.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.Custom;
            }
            // Invalidates whether the button was checked or cleared, so the marker appears or
            // disappears with the Custom selection.
            panel1.Invalidate();
        }

        private void rdoBottomRight_CheckedChanged(object sender, System.EventArgs e)
        {
            if (rdoBottomRight.Checked)
            {
                TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendAlignment = LegendAlignment.BottomRight;
            }
        }

        private void spinnerRows_ValueChanged(object sender, EventArgs e)
        {
            // The hint label in the dialog states that 0 rows or columns means automatic.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomRows = (int)spinnerRows.Value;
        }

        private void spinnerColumns_ValueChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendCustomColumns = (int)spinnerColumns.Value;
        }

        private void chkBackground_CheckedChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.LegendBackground = chkBackground.Checked;
        }

        private void fontSizeTrackBar_Scroll(object sender, EventArgs e)
        {
            // The slider value over 10 gives the stored factor. Value 12 stores 1.2 and the label
            // shows "120%".
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontSize = ((float)(fontSizeTrackBar.Value) / 10);
            this.infoFontSize.Text = fontSizeTrackBar.Value * 10 + "%";

            // color pattern size is calculated based on font size 
            int patternSize = calcPatternSizeBasedOnFontSize(fontSizeTrackBar.Value * 10);
            this.patternSizeLabel.Text = ((double)(patternSize) / 2).ToString();
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize = ((float)(patternSize) / 2);
            this.patternSize.Value = patternSize;
        }

        /// <summary>
        /// Takes the font size as a percentage and returns track-bar half-steps: floor(max(0.04*p -
        /// 2, 2)). Across the slider's 50..200% range this gives 2..6, which stays inside the
        /// pattern slider's 2..8 range.
        /// </summary>
        private int calcPatternSizeBasedOnFontSize(int valueFontSizeTrackBar)
        {
            // color pattern rectangle is calculated based on the font size
            return (int)Math.Floor((double)(Math.Max((0.04 * (double)valueFontSizeTrackBar - 2), 2)));
        }

        private void fontNameFontPickerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName = fontNameFontPickerComboBox.SelectedFontFamily.Name;
        }

        private void resetFontButton_Click(object sender, EventArgs e)
        {
            // Restores the font name from the design returned by ChartViewDesign.LoadDesign and
            // the size factor to 1.0.
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName = ChartViewDesign.LoadDesign().FontName;
            fontNameFontPickerComboBox.SetDefaultFontFamily(TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontName);
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.FontSize = 1.0f;
            fontSizeTrackBar.Value = 10;
            this.infoFontSize.Text = fontSizeTrackBar.Value * 10 + "%";
            // The pattern is reset to 1.0 (2 steps), which equals
            // calcPatternSizeBasedOnFontSize(100).
            this.patternSizeLabel.Text = "1";
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.PatternSize = 1.0f;
            this.patternSize.Value = 2;
        }
        private void clipTextNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Ignores the value set by the constructor while loading.
            if (!initialized)
            {
                return;
            }
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.ClipTextNumChars = (int)clipTextNumericUpDown.Value;
        }

        private void chkHideCalculation_CheckedChanged(object sender, EventArgs e)
        {
            if (!initialized)
            {
                return;
            }
            // Inverted because the checkbox means "display", while the stored flag means "hide".
            TabPanel.MainInstance.ActiveTab.ChartConfiguration.Legend.HideCalculation = !chkHideCalculation.Checked;
        }

        // GUI CODE

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, if one was created, before the base
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. Each event handler is attached after the control's
        /// initial Value is set, so defaults such as spinnerTop 10, clip length 8 and pattern 2
        /// never reach the configuration.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHeader = new System.Windows.Forms.Label();
            this.chkDraw = new System.Windows.Forms.CheckBox();
            this.grpAlign = new System.Windows.Forms.GroupBox();
            this.rdoBottomRight = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.spinnerRows = new System.Windows.Forms.NumericUpDown();
            this.spinnerColumns = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPosY = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.tbPosX = new Jallalin.ZalnoZa.Gui.Controls.PreferenceTextBox();
            this.rdoCustom = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoRight = new System.Windows.Forms.RadioButton();
            this.rdoLeft = new System.Windows.Forms.RadioButton();
            this.rdoBottom = new System.Windows.Forms.RadioButton();
            this.rdoTop = new System.Windows.Forms.RadioButton();
            this.invertedSorting = new System.Windows.Forms.CheckBox();
            this.clipText = new System.Windows.Forms.CheckBox();
            this.chkTop = new System.Windows.Forms.CheckBox();
            this.spinnerTop = new System.Windows.Forms.NumericUpDown();
            this.chkBackground = new System.Windows.Forms.CheckBox();
            this.fontGroupBox = new System.Windows.Forms.GroupBox();
            this.infoFontSize = new System.Windows.Forms.Label();
            this.fontSizeLabel = new System.Windows.Forms.Label();
            this.fontSizeTrackBar = new System.Windows.Forms.TrackBar();
            this.fontNameFontPickerComboBox = new Jallalin.ZalnoZa.Gui.Controls.FontPickerComboBox();
            this.resetFontButton = new System.Windows.Forms.Button();
            this.fontLabel = new System.Windows.Forms.Label();
            this.grpSize = new System.Windows.Forms.GroupBox();
            this.clipTextNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.chkHideCalculation = new System.Windows.Forms.CheckBox();
            this.patternSizeLabel = new System.Windows.Forms.Label();
            this.patternSize = new System.Windows.Forms.TrackBar();
            this.grpAlign.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerTop)).BeginInit();
            this.fontGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSizeTrackBar)).BeginInit();
            this.grpSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patternSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clipTextNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(63, 20);
            this.lblHeader.TabIndex = 5;
            this.lblHeader.Text = "Legend";
            // 
            // chkDraw
            // 
            this.chkDraw.AutoSize = true;
            this.chkDraw.Location = new System.Drawing.Point(17, 45);
            this.chkDraw.Name = "chkDraw";
            this.chkDraw.Size = new System.Drawing.Size(88, 17);
            this.chkDraw.TabIndex = 1;
            this.chkDraw.Text = "Show legend";
            this.chkDraw.UseVisualStyleBackColor = true;
            this.chkDraw.CheckedChanged += new System.EventHandler(this.chkDraw_CheckedChanged);
            // 
            // grpAlign
            // 
            this.grpAlign.Controls.Add(this.rdoBottomRight);
            this.grpAlign.Controls.Add(this.label4);
            this.grpAlign.Controls.Add(this.label5);
            this.grpAlign.Controls.Add(this.label3);
            this.grpAlign.Controls.Add(this.spinnerRows);
            this.grpAlign.Controls.Add(this.spinnerColumns);
            this.grpAlign.Controls.Add(this.label2);
            this.grpAlign.Controls.Add(this.label1);
            this.grpAlign.Controls.Add(this.tbPosY);
            this.grpAlign.Controls.Add(this.tbPosX);
            this.grpAlign.Controls.Add(this.rdoCustom);
            this.grpAlign.Controls.Add(this.panel1);
            this.grpAlign.Controls.Add(this.rdoRight);
            this.grpAlign.Controls.Add(this.rdoLeft);
            this.grpAlign.Controls.Add(this.rdoBottom);
            this.grpAlign.Controls.Add(this.rdoTop);
            this.grpAlign.Location = new System.Drawing.Point(17, 183);
            this.grpAlign.Name = "grpAlign";
            this.grpAlign.Size = new System.Drawing.Size(266, 246);
            this.grpAlign.TabIndex = 7;
            this.grpAlign.TabStop = false;
            this.grpAlign.Text = "Alignment";
            // 
            // rdoBottomRight
            // 
            this.rdoBottomRight.AutoSize = true;
            this.rdoBottomRight.Location = new System.Drawing.Point(81, 146);
            this.rdoBottomRight.Name = "rdoBottomRight";
            this.rdoBottomRight.Size = new System.Drawing.Size(81, 17);
            this.rdoBottomRight.TabIndex = 19;
            this.rdoBottomRight.TabStop = true;
            this.rdoBottomRight.Text = "Bottom right";
            this.rdoBottomRight.UseVisualStyleBackColor = true;
            this.rdoBottomRight.CheckedChanged += new System.EventHandler(this.rdoBottomRight_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 225);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(181, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "For rows and columns 0 is automatic.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(120, 197);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 17;
            this.label5.Text = "Columns";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 197);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Rows";
            // 
            // spinnerRows
            // 
            this.spinnerRows.Location = new System.Drawing.Point(59, 195);
            this.spinnerRows.Name = "spinnerRows";
            this.spinnerRows.Size = new System.Drawing.Size(45, 20);
            this.spinnerRows.TabIndex = 15;
            this.spinnerRows.ValueChanged += new System.EventHandler(this.spinnerRows_ValueChanged);
            // 
            // spinnerColumns
            // 
            this.spinnerColumns.Location = new System.Drawing.Point(173, 195);
            this.spinnerColumns.Name = "spinnerColumns";
            this.spinnerColumns.Size = new System.Drawing.Size(45, 20);
            this.spinnerColumns.TabIndex = 14;
            this.spinnerColumns.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinnerColumns.ValueChanged += new System.EventHandler(this.spinnerColumns_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(120, 172);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Y";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 172);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "X";
            // 
            // tbPosY
            // 
            this.tbPosY.Location = new System.Drawing.Point(173, 169);
            this.tbPosY.Name = "tbPosY";
            this.tbPosY.Size = new System.Drawing.Size(45, 20);
            this.tbPosY.TabIndex = 11;
            this.tbPosY.TextChanged += new System.EventHandler(this.tbPosY_TextChanged);
            this.tbPosY.Leave += new System.EventHandler(this.tbPosY_Leave);
            // 
            // tbPosX
            // 
            this.tbPosX.Location = new System.Drawing.Point(59, 169);
            this.tbPosX.Name = "tbPosX";
            this.tbPosX.Size = new System.Drawing.Size(45, 20);
            this.tbPosX.TabIndex = 10;
            this.tbPosX.TextChanged += new System.EventHandler(this.tbPosX_TextChanged);
            this.tbPosX.Leave += new System.EventHandler(this.tbPosX_Leave);
            // 
            // rdoCustom
            // 
            this.rdoCustom.AutoSize = true;
            this.rdoCustom.Location = new System.Drawing.Point(15, 146);
            this.rdoCustom.Name = "rdoCustom";
            this.rdoCustom.Size = new System.Drawing.Size(60, 17);
            this.rdoCustom.TabIndex = 9;
            this.rdoCustom.TabStop = true;
            this.rdoCustom.Text = "Custom";
            this.rdoCustom.UseVisualStyleBackColor = true;
            this.rdoCustom.CheckedChanged += new System.EventHandler(this.rdoCustom_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.panel1.Location = new System.Drawing.Point(72, 49);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(118, 52);
            this.panel1.TabIndex = 8;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseClick);
            // 
            // rdoRight
            // 
            this.rdoRight.AutoSize = true;
            this.rdoRight.Location = new System.Drawing.Point(206, 64);
            this.rdoRight.Name = "rdoRight";
            this.rdoRight.Size = new System.Drawing.Size(50, 17);
            this.rdoRight.TabIndex = 5;
            this.rdoRight.TabStop = true;
            this.rdoRight.Text = "Right";
            this.rdoRight.UseVisualStyleBackColor = true;
            this.rdoRight.CheckedChanged += new System.EventHandler(this.rdoRight_CheckedChanged);
            // 
            // rdoLeft
            // 
            this.rdoLeft.AutoSize = true;
            this.rdoLeft.Location = new System.Drawing.Point(15, 64);
            this.rdoLeft.Name = "rdoLeft";
            this.rdoLeft.Size = new System.Drawing.Size(43, 17);
            this.rdoLeft.TabIndex = 7;
            this.rdoLeft.TabStop = true;
            this.rdoLeft.Text = "Left";
            this.rdoLeft.UseVisualStyleBackColor = true;
            this.rdoLeft.CheckedChanged += new System.EventHandler(this.rdoLeft_CheckedChanged);
            // 
            // rdoBottom
            // 
            this.rdoBottom.AutoSize = true;
            this.rdoBottom.Location = new System.Drawing.Point(106, 113);
            this.rdoBottom.Name = "rdoBottom";
            this.rdoBottom.Size = new System.Drawing.Size(58, 17);
            this.rdoBottom.TabIndex = 6;
            this.rdoBottom.TabStop = true;
            this.rdoBottom.Text = "Bottom";
            this.rdoBottom.UseVisualStyleBackColor = true;
            this.rdoBottom.CheckedChanged += new System.EventHandler(this.rdoBottom_CheckedChanged);
            // 
            // rdoTop
            // 
            this.rdoTop.AutoSize = true;
            this.rdoTop.Location = new System.Drawing.Point(106, 19);
            this.rdoTop.Name = "rdoTop";
            this.rdoTop.Size = new System.Drawing.Size(44, 17);
            this.rdoTop.TabIndex = 4;
            this.rdoTop.TabStop = true;
            this.rdoTop.Text = "Top";
            this.rdoTop.UseVisualStyleBackColor = true;
            this.rdoTop.CheckedChanged += new System.EventHandler(this.rdoTop_CheckedChanged);
            // 
            // invertedSorting
            // 
            this.invertedSorting.AutoSize = true;
            this.invertedSorting.Location = new System.Drawing.Point(17, 68);
            this.invertedSorting.Name = "invertedSorting";
            this.invertedSorting.Size = new System.Drawing.Size(80, 17);
            this.invertedSorting.TabIndex = 9;
            this.invertedSorting.Text = "Invert order";
            this.invertedSorting.UseVisualStyleBackColor = true;
            this.invertedSorting.CheckedChanged += new System.EventHandler(this.invertedSorting_CheckedChanged);
            // 
            // clipText
            // 
            this.clipText.AutoSize = true;
            this.clipText.Location = new System.Drawing.Point(17, 91);
            this.clipText.Name = "clipText";
            this.clipText.Size = new System.Drawing.Size(63, 17);
            this.clipText.TabIndex = 10;
            this.clipText.Text = "Clip text";
            this.clipText.UseVisualStyleBackColor = true;
            this.clipText.CheckedChanged += new System.EventHandler(this.clipText_CheckedChanged);
            // 
            // chkTop
            // 
            this.chkTop.AutoSize = true;
            this.chkTop.Location = new System.Drawing.Point(17, 114);
            this.chkTop.Name = "chkTop";
            this.chkTop.Size = new System.Drawing.Size(71, 17);
            this.chkTop.TabIndex = 11;
            this.chkTop.Text = "Show top";
            this.chkTop.UseVisualStyleBackColor = true;
            this.chkTop.CheckedChanged += new System.EventHandler(this.chkTop_CheckedChanged);
            // 
            // spinnerTop
            // 
            this.spinnerTop.Enabled = false;
            this.spinnerTop.Location = new System.Drawing.Point(99, 113);
            this.spinnerTop.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinnerTop.Name = "spinnerTop";
            this.spinnerTop.Size = new System.Drawing.Size(47, 20);
            this.spinnerTop.TabIndex = 12;
            this.spinnerTop.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.spinnerTop.ValueChanged += new System.EventHandler(this.spinnerTop_ValueChanged);
            // 
            // chkBackground
            // 
            this.chkBackground.AutoSize = true;
            this.chkBackground.Location = new System.Drawing.Point(17, 137);
            this.chkBackground.Name = "chkBackground";
            this.chkBackground.Size = new System.Drawing.Size(114, 17);
            this.chkBackground.TabIndex = 13;
            this.chkBackground.Text = "White background";
            this.chkBackground.UseVisualStyleBackColor = true;
            this.chkBackground.CheckedChanged += new System.EventHandler(this.chkBackground_CheckedChanged);
            // 
            // fontGroupBox
            // 
            this.fontGroupBox.Controls.Add(this.infoFontSize);
            this.fontGroupBox.Controls.Add(this.fontSizeLabel);
            this.fontGroupBox.Controls.Add(this.fontSizeTrackBar);
            this.fontGroupBox.Controls.Add(this.fontNameFontPickerComboBox);
            this.fontGroupBox.Controls.Add(this.resetFontButton);
            this.fontGroupBox.Controls.Add(this.fontLabel);
            this.fontGroupBox.Location = new System.Drawing.Point(17, 435);
            this.fontGroupBox.Name = "fontGroupBox";
            this.fontGroupBox.Size = new System.Drawing.Size(266, 123);
            this.fontGroupBox.TabIndex = 36;
            this.fontGroupBox.TabStop = false;
            this.fontGroupBox.Text = "Font";
            // 
            // infoFontSize
            // 
            this.infoFontSize.AutoSize = true;
            this.infoFontSize.Location = new System.Drawing.Point(185, 62);
            this.infoFontSize.Name = "infoFontSize";
            this.infoFontSize.Size = new System.Drawing.Size(33, 13);
            this.infoFontSize.TabIndex = 36;
            this.infoFontSize.Text = "100%";
            // 
            // fontSizeLabel
            // 
            this.fontSizeLabel.AutoSize = true;
            this.fontSizeLabel.Location = new System.Drawing.Point(10, 62);
            this.fontSizeLabel.Name = "fontSizeLabel";
            this.fontSizeLabel.Size = new System.Drawing.Size(27, 13);
            this.fontSizeLabel.TabIndex = 37;
            this.fontSizeLabel.Text = "Size";
            // 
            // fontSizeTrackBar
            // 
            this.fontSizeTrackBar.AutoSize = false;
            this.fontSizeTrackBar.LargeChange = 1;
            this.fontSizeTrackBar.Location = new System.Drawing.Point(58, 51);
            this.fontSizeTrackBar.Maximum = 20;
            this.fontSizeTrackBar.Minimum = 5;
            this.fontSizeTrackBar.Name = "fontSizeTrackBar";
            this.fontSizeTrackBar.Size = new System.Drawing.Size(121, 31);
            this.fontSizeTrackBar.TabIndex = 36;
            this.fontSizeTrackBar.TickFrequency = 5;
            this.fontSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.fontSizeTrackBar.Value = 10;
            this.fontSizeTrackBar.Scroll += new System.EventHandler(this.fontSizeTrackBar_Scroll);
            // 
            // fontNameFontPickerComboBox
            // 
            this.fontNameFontPickerComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.fontNameFontPickerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontNameFontPickerComboBox.FormattingEnabled = true;
            this.fontNameFontPickerComboBox.Location = new System.Drawing.Point(58, 24);
            this.fontNameFontPickerComboBox.Name = "fontNameFontPickerComboBox";
            this.fontNameFontPickerComboBox.Size = new System.Drawing.Size(121, 21);
            this.fontNameFontPickerComboBox.TabIndex = 53;
            this.fontNameFontPickerComboBox.SelectedIndexChanged += new System.EventHandler(this.fontNameFontPickerComboBox_SelectedIndexChanged);
            // 
            // resetFontButton
            // 
            this.resetFontButton.Location = new System.Drawing.Point(58, 88);
            this.resetFontButton.Name = "resetFontButton";
            this.resetFontButton.Size = new System.Drawing.Size(110, 23);
            this.resetFontButton.TabIndex = 52;
            this.resetFontButton.Text = "Reset to default";
            this.resetFontButton.UseVisualStyleBackColor = true;
            this.resetFontButton.Click += new System.EventHandler(this.resetFontButton_Click);
            // 
            // fontLabel
            // 
            this.fontLabel.AutoSize = true;
            this.fontLabel.Location = new System.Drawing.Point(10, 27);
            this.fontLabel.Name = "fontLabel";
            this.fontLabel.Size = new System.Drawing.Size(31, 13);
            this.fontLabel.TabIndex = 49;
            this.fontLabel.Text = "Font:";
            // 
            // grpSize
            // 
            this.grpSize.Controls.Add(this.patternSizeLabel);
            this.grpSize.Controls.Add(this.patternSize);
            this.grpSize.Location = new System.Drawing.Point(17, 564);
            this.grpSize.Name = "grpSize";
            this.grpSize.Size = new System.Drawing.Size(266, 49);
            this.grpSize.TabIndex = 37;
            this.grpSize.TabStop = false;
            this.grpSize.Text = "Pattern size";
            // 
            // clipTextNumericUpDown
            // 
            this.clipTextNumericUpDown.Enabled = false;
            this.clipTextNumericUpDown.Location = new System.Drawing.Point(99, 90);
            this.clipTextNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.clipTextNumericUpDown.Name = "clipTextNumericUpDown";
            this.clipTextNumericUpDown.Size = new System.Drawing.Size(47, 20);
            this.clipTextNumericUpDown.TabIndex = 38;
            this.clipTextNumericUpDown.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.clipTextNumericUpDown.ValueChanged += new System.EventHandler(this.clipTextNumericUpDown_ValueChanged);
            // 
            // chkHideCalculation
            // 
            this.chkHideCalculation.AutoSize = true;
            this.chkHideCalculation.Location = new System.Drawing.Point(17, 160);
            this.chkHideCalculation.Name = "chkHideCalculation";
            this.chkHideCalculation.Size = new System.Drawing.Size(188, 17);
            this.chkHideCalculation.TabIndex = 39;
            this.chkHideCalculation.Text = "Display Calculation type for Values";
            this.chkHideCalculation.UseVisualStyleBackColor = true;
            this.chkHideCalculation.CheckedChanged += new System.EventHandler(this.chkHideCalculation_CheckedChanged);
            // 
            // patternSizeLabel
            // 
            this.patternSizeLabel.AutoSize = true;
            this.patternSizeLabel.Location = new System.Drawing.Point(12, 24);
            this.patternSizeLabel.Name = "patternSizeLabel";
            this.patternSizeLabel.Size = new System.Drawing.Size(13, 13);
            this.patternSizeLabel.TabIndex = 9;
            this.patternSizeLabel.Text = "1";
            // 
            // patternSize
            // 
            this.patternSize.AutoSize = false;
            this.patternSize.LargeChange = 1;
            this.patternSize.Location = new System.Drawing.Point(31, 19);
            this.patternSize.Maximum = 8;
            this.patternSize.Minimum = 2;
            this.patternSize.Name = "patternSize";
            this.patternSize.Size = new System.Drawing.Size(225, 24);
            this.patternSize.TabIndex = 0;
            this.patternSize.TickStyle = System.Windows.Forms.TickStyle.None;
            this.patternSize.Value = 2;
            this.patternSize.Scroll += new System.EventHandler(this.patternSize_Scroll);
            // 
            // LegendPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.chkHideCalculation);
            this.Controls.Add(this.clipTextNumericUpDown);
            this.Controls.Add(this.grpSize);
            this.Controls.Add(this.fontGroupBox);
            this.Controls.Add(this.chkBackground);
            this.Controls.Add(this.spinnerTop);
            this.Controls.Add(this.chkTop);
            this.Controls.Add(this.clipText);
            this.Controls.Add(this.invertedSorting);
            this.Controls.Add(this.grpAlign);
            this.Controls.Add(this.chkDraw);
            this.Controls.Add(this.lblHeader);
            this.Name = "LegendPanel";
            this.Size = new System.Drawing.Size(302, 618);
            this.grpAlign.ResumeLayout(false);
            this.grpAlign.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinnerTop)).EndInit();
            this.fontGroupBox.ResumeLayout(false);
            this.fontGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSizeTrackBar)).EndInit();
            this.grpSize.ResumeLayout(false);
            this.grpSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patternSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clipTextNumericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
