/*
 * Ribbon of focusable view buttons (Table, Chart and, when licensed, Map) that switch the main tab
 * panel's view and keep focus on the button for the view on screen. Focus moves both from its own
 * clicks and from the panel's ViewTypeChanged event, so a view change made elsewhere also moves
 * the highlight. The ribbon's width is summed from the buttons actually added.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    using Jallalin.ZalnoZa.Gui.TabElements;

    internal class RibbonViewSelect : Ribbon
    {
        private RibbonButton table;
        private RibbonButton chart;
        /// <summary>
        /// Stays null when the license has no map. The RemoveFocus calls check for this.
        /// </summary>
        private RibbonButton map;
        private RibbonGroup viewGroup;

        internal RibbonViewSelect()
        {
            design = Design.DesignLibrary.RibbonFixedDesign;
            Height = design.RibbonHeight;
            // The width starts at one padding and grows by padding plus button width per button.
            // With padding 8 and two 64-wide buttons it ends at 8 + 72 + 72 = 152.
            Width = design.ButtonPadding;

            viewGroup = new RibbonGroup(true);

            #region Add table button

            table = new RibbonButtonSimple("Table", design.Icons.Table)
            {
                AllowFocus = true,
            };
            viewGroup.Add(table);
            table.RibbonElementInvalidate +=
                RibbonElementInvalidate;
            table.RibbonButtonClicked += tableView_RibbonButtonClicked;
            Add(table);
            Width += design.ButtonPadding + table.Width;

            #endregion

            #region Chart button

            chart = new RibbonButtonSimple("Chart", design.Icons.Chart)
            {
                AllowFocus = true,
            };
            viewGroup.Add(chart);
            // Chart starts focused, before any ViewTypeChanged arrives.
            viewGroup.SetFocus(chart);
            chart.RibbonElementInvalidate +=
                RibbonElementInvalidate;
            chart.RibbonButtonClicked += chartView_RibbonButtonClicked;
            Add(chart);
            Width += design.ButtonPadding + chart.Width;

            #endregion

            #region Map button

            if (Datastructure.License.UserLicense.Instance.Map)
            {
                map = new RibbonButtonSimple("Map", design.Icons.Map)
                {
                    AllowFocus = true,
                };
                viewGroup.Add(map);
                map.RibbonElementInvalidate +=
                    RibbonElementInvalidate;
                map.RibbonButtonClicked += map_RibbonButtonClicked;
                Add(map);
                Width += design.ButtonPadding + map.Width;
            }

            #endregion

            // TabPanel.MainInstance is dereferenced here, so the panel must exist before this
            // ribbon is built.
            TabPanel.MainInstance.ViewTypeChanged += MainInstance_ViewTypeChanged;
        }

        /// <summary>
        /// Clears focus on every button, then focuses the one matching the new view; a view with no
        /// case leaves all of them unfocused.
        /// </summary>
        private void MainInstance_ViewTypeChanged(ViewType view)
        {
            // Reset focus:
            table.RemoveFocus();
            chart.RemoveFocus();
            if (map != null)
            {
                map.RemoveFocus();
            }

            switch (view)
            {
                case ViewType.Table:
                    table.SetFocus();
                    break;
                case ViewType.Chart:
                    chart.SetFocus();
                    break;
                case ViewType.Map:
                    map.SetFocus();
                    break;
            }
        }

        /// <summary>
        /// Sets the view and then moves focus directly, in addition to what
        /// MainInstance_ViewTypeChanged does.
        /// </summary>
        private void tableView_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.View = ViewType.Table;
            table.SetFocus();
            chart.RemoveFocus();
            if (map != null)
            {
                map.RemoveFocus();
            }
        }

        private void chartView_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.View = ViewType.Chart;
            table.RemoveFocus();
            chart.SetFocus();
            if (map != null)
            {
                map.RemoveFocus();
            }
        }

        private void map_RibbonButtonClicked(RibbonButton source)
        {
            TabPanel.MainInstance.View = ViewType.Map;
            // The panel refuses Map when its map view failed to load; the chart or table stays on
            // screen, and so does its button's focus.
            if (TabPanel.MainInstance.View != ViewType.Map)
                return;
            table.RemoveFocus();
            chart.RemoveFocus();
            map.SetFocus();
        }
    }
}
