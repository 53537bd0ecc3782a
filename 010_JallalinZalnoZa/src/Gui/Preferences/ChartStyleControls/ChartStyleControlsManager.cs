/*
 * Rebuilds a vertical stack of chart style panels whenever the active tab's chart type changes.
 * ChartTypeChanged clears the children, adds a description and the option panels for that type,
 * appends the bitmap panel last, then stacks them top to bottom and sizes itself to fit. The last
 * built type is cached, so repeated calls for the same type keep the existing panels and their
 * state. ConfigurationChanged passes updates down to the children, and control_CheckedChange keeps
 * the cumulative and difference options from being on together.
 */
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.Preferences.Chart.ChartStyleControls;
using Jallalin.ZalnoZa.Gui.Preferences.ChartSytelControls;

namespace Jallalin.ZalnoZa.Gui.Preferences.ChartStyleControls {
    public partial class ChartStyleControlsManager : UserControl {

        /// <summary>
        /// Null until the first build, so the first ChartTypeChanged call never matches and always
        /// builds the panels.
        /// </summary>
        private ChartType? currentChartType;

        public ChartStyleControlsManager() {
            InitializeComponent();
        }

        public void ChartTypeChanged() {
            // Returning early keeps the existing child controls, so values the user has set in
            // them are not reset by a call that changes nothing.
            if(currentChartType == TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType)
                return; // No need to update, type has not changed!

            // Everything is removed before adding, so no panels from the previous chart type
            // remain.
            Controls.Clear();

            // Each case adds its panels in display order, since the layout loop below stacks them
            // in the order they were added. Types with no case here get only the bitmap panel.
            switch(TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType) {
                case ChartType.Area:
                    Controls.Add(new ChartStyleText("Like line chart, but the area under each line is filled by a bitmap pattern representing the corresponding data split item. The last data split items to be drawn will be in front and cover/hide the first data split items."));
                    break;
                case ChartType.AreaStacked:
                    Controls.Add(new ChartStyleText("Stacks the area graphs on top of each other to display the contributions to the totals."));
                    break;
                case ChartType.AreaStacked100:
                    Controls.Add(new ChartStyleText("Stacked area chart normalized to 100% for each X-axis value (row value in table) to compare relative contributions from the different split items."));
                    break;
                case ChartType.BarStacked:
                    Controls.Add(new ChartStyleText("Stacks the bar graphs on top of each other to display one aggregated bar summing to the total for each X-axis value. "));
                    // The flag picks the caption: false gives "Bar group gap", true gives "Column
                    // group gap".
                    Controls.Add(new ChartStyleColumnGroupGap(false));
                    break;
                case ChartType.BarStacked100:
                    Controls.Add(new ChartStyleText("Stacked bar chart normalized to 100% for each X-axis value (row value in table) to compare relative contributions from the different split items."));
                    Controls.Add(new ChartStyleColumnGroupGap(false));
                    break;
                case ChartType.BarGant:
                    Controls.Add(new ChartStyleText("Requires two value items in the Values drop zone. The Bar Gant diagram will make a stacked bar chart where the first value item is used as an \"invisible\" base for the second value item."));
                    break;
                case ChartType.ColumnGant:
                    Controls.Add(new ChartStyleText("Requires two value items in the Values drop zone. The Column Gant chart will make a stacked column chart where the first value item is used as an \"invisible\" base for the second item."));
                    break;
                case ChartType.ColumnStacked:
                    Controls.Add(new ChartStyleText("Stacks the column graphs on top of each other to display one aggregated column summing to the total for each X-axis value. "));
                    Controls.Add(new ChartStyleColumnGroupGap(true));
                    break;
                case ChartType.ColumnStacked100:
                    Controls.Add(new ChartStyleText("Stacked column chart normalized to 100% for each X-axis value (row value in table) to compare relative contributions from the different split items."));
                    Controls.Add(new ChartStyleColumnGroupGap(true));
                    break;
                case ChartType.ColumnClustred:
                    Controls.Add(new ChartStyleText("One vertical column graph is drawn for each data split item for each of the X-axis values. This is practical when comparing the values for the different data split items at the same X-axis value."));
                    Controls.Add(new ChartStyleColumnGroupGap(true));
                    // Clustered charts get both gaps: the group gap between X-axis groups and the
                    // inline gap, each panel reading its starting value from the active
                    // configuration.
                    Controls.Add(new ChartStyleColumnGap(true));
                    break;
                case ChartType.BarClustred:
                    Controls.Add(new ChartStyleText("One horizontal bar graph is drawn for each data split item for each of the X-axis values (now on the vertical axis). This is practical when comparing the values for the different data split items at the same X-axis value."));
                    Controls.Add(new ChartStyleColumnGroupGap(false));
                    Controls.Add(new ChartStyleColumnGap(false));
                    break;
                case ChartType.Pie:
                    Controls.Add(new ChartStyleText("The pie chart shows the relative share of each data split item, drawn as \"pieces of cake\". A normal pie diagram requires the X-axis drop zone to be empty. With a split item in the X-axis drop zone concentric pies (\"donuts\") will be drawn for each X-axis values, the first X-value at the center, the last at the rim. The donuts can be of same width, or the donut width may scale with the total for the corresponding X-values."));
                    Controls.Add(new ChartStylePieOptions());
                    break;
                // Unlike Pie, this type gets the pie options without a description panel.
                case ChartType.PieSuper:
                    Controls.Add(new ChartStylePieOptions());
                    break;
                case ChartType.Line:
                    Controls.Add(new ChartStyleText("Draws one line graph for each data split item (column in table)"));
                    Controls.Add(new ChartStyleLineGraphs());
                    Controls.Add(new ChartStyleLineMarker());
                    break;
                case ChartType.LineStacked:
                    Controls.Add(new ChartStyleText("Stacks the line graphs for each of the data split item on top of each other. The values at the top line shows the sum of all items."));
                    Controls.Add(new ChartStyleLineGraphs());
                    Controls.Add(new ChartStyleLineMarker());
                    break;
                case ChartType.LineStacked100:
                    Controls.Add(new ChartStyleText("Stacked line chart normalized to 100% for each X-axis value (row value in table)to compare the relative contributions from the different data split items."));
                    Controls.Add(new ChartStyleLineGraphs());
                    Controls.Add(new ChartStyleLineMarker());
                    break;
                // Both XY types fall through to the same bubble size panel.
                case ChartType.XyChart:
                case ChartType.XyBox:
                    Controls.Add(new ChartStyleBubbleSize());
                    break;
            }


            // Added after the switch so it appears at the bottom for every chart type, including
            // ones the switch does not handle.
            Controls.Add(new ChartStyleBitmapLogic());

            // Each control keeps its own X but is placed directly below the previous one; a
            // 60-pixel description followed by a 77-pixel group gap panel puts the second at y =
            // 60 and ends with y = 137.
            int y = 0;
            foreach(Control control in Controls) {
                control.SetBounds(control.Location.X, y, control.Width, control.Height);
                y += control.Height;
            }

            // Width stays fixed at 271 while the height becomes the summed heights, so the parent
            // sees exactly the stacked content.
            Size = new Size(271, y);

            // Recorded only after the rebuild finishes, so the next call with this type takes the
            // early return.
            currentChartType = TabPanel.MainInstance.ActiveTab.ChartConfiguration.ChartType;
        }

        /// <summary>
        /// When one of the two options is checked, clears the other if it is on; an uncheck (check
        /// false) changes nothing. Clearing the other box raises its own CheckedChange with false,
        /// which returns here and stops, so the two cannot loop.
        /// </summary>
        private void control_CheckedChange(object sender, bool check) {
            foreach(Control control in Controls) {
                if(sender is ChartStyleCumulative) {
                    if(control is ChartStyleDifference) {
                        ChartStyleDifference line = control as ChartStyleDifference;
                        if(check && line.Checked) {
                            line.Checked = false;
                        }
                    }
                } else if(sender is ChartStyleDifference) {
                    if(control is ChartStyleCumulative) {
                        ChartStyleCumulative cumul = control as ChartStyleCumulative;
                        if(check && cumul.Checked) {
                            cumul.Checked = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only children deriving from ChartStyleControl are told; the gap panels derive directly
        /// from UserControl, so they keep the values read when they were built.
        /// </summary>
        public void ConfigurationChanged() {
            foreach(Control control in Controls)
                if(control is ChartStyleControl)
                    ((ChartStyleControl)control).ConfigurationChanged();
        }
    }
}
