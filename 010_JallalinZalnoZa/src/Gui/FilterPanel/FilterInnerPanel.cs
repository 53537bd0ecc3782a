/*
 * Stacks a column of filter controls (sort, value-filter and collapse-mode panels and a quick-find
 * box) above a member list that fills the remaining height, and routes keyboard input among them.
 * Text typed into quick-find drives the member list through its FilterChanged and FilterSelection
 * events. Arrow keys pressed in quick-find are forwarded to the list. Shift+Up and Shift+Right
 * expand and focus the sort or value-filter panel for a while; releasing Shift restores their
 * earlier expansion and returns focus to quick-find. Assigning Field shows or hides the three
 * upper panels and passes the item to all four child panels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    class FilterInnerPanel : System.Windows.Forms.Panel
    {
        // quickFind is the main Filter field you have.. It is the one on the top usually below the "Filter" bar
        private ToolPanelElements.FieldListElements.QuickFind quickFind = null;
        // filterfieldmemberPanel is the "below" filter field,, it is white and shows the result of your filter.
        private FilterFieldMemberPanel filterFieldMemberPanel = null;
        // The sort tag
        private SortPanel             sortPanel = null;
        private ValueFilterPanel      valueFilterPanel = null;
        private CollapseModePanel     collapseModePanel = null;
        /// <summary>
        /// OnLayout stacks the controls in this list from top to bottom, in the order they were
        /// added. The member panel is not in the list, so it can take the leftover height.
        /// </summary>
        private List<System.Windows.Forms.Control> topElements = new List<System.Windows.Forms.Control>();
        /// <summary>
        /// True while a Shift chord has moved focus away from quick-find. A key-up without Shift in
        /// the sort or value-filter panel ends it and refocuses quick-find.
        /// </summary>
        private bool isNavigatingMenu = false;
        /// <summary>
        /// Expansion state of the sort panel before Shift+Up opened it, restored when navigation
        /// ends.
        /// </summary>
        private bool sortWasVisible = false;
        /// <summary>
        /// Whether the current navigation started on the sort panel. Shift+Down clears it, so
        /// releasing Shift afterwards leaves the sort panel's expansion alone.
        /// </summary>
        private bool browseSortPanel = false;
        private bool valueFilterWasVisible = false;
        private bool browseValueFilterPanel = false;
        internal event ToolPanelElements.FieldListElements.FilterSelectNextHandle FilterSelectNext = null;

        internal FilterInnerPanel()
        {
            BackColor = Design.DesignLibraries.GeneralDesign.Instance.PanelBackColor;
            DoubleBuffered = true;
            ResizeRedraw = true;
            // Layout is suspended while the children are added, so the stacking is settled at
            // ResumeLayout and not after each Controls.Add.
            SuspendLayout();
            sortPanel = new SortPanel();
            topElements.Add(sortPanel);
            Controls.Add(sortPanel);
            valueFilterPanel = new ValueFilterPanel();
            topElements.Add(valueFilterPanel);
            Controls.Add(valueFilterPanel);
            collapseModePanel = new CollapseModePanel();
            topElements.Add(collapseModePanel);
            Controls.Add(collapseModePanel);
            quickFind = new ToolPanelElements.FieldListElements.QuickFind();
			quickFind.SizeChanged += new EventHandler(quickFind_SizeChanged);
            quickFind.SpecialPaste += new EventHandler(quickFind_SpecialPaste);

            quickFind.KeyIsDown += new ToolPanelElements.FieldListElements.KeyChangedHandler(quickFind_KeyIsDown);
            quickFind.KeyIsUp += new ToolPanelElements.FieldListElements.KeyChangedHandler(quickFind_KeyIsUp);

            sortPanel.KeyIsDown += new ToolPanelElements.FieldListElements.KeyChangedHandler(sortPanel_KeyIsDown);
            sortPanel.KeyIsUp += new ToolPanelElements.FieldListElements.KeyChangedHandler(sortPanel_KeyIsUp);

            valueFilterPanel.KeyIsDown += new ToolPanelElements.FieldListElements.KeyChangedHandler(valueFilterPanel_KeyIsDown);
            valueFilterPanel.KeyIsUp += new ToolPanelElements.FieldListElements.KeyChangedHandler(valueFilterPanel_KeyIsUp);
            // Quick-find is added to the stack last, so it sits below the three option panels and
            // directly above the member list.
            topElements.Add(quickFind);
            Controls.Add(quickFind);
            filterFieldMemberPanel = new FilterFieldMemberPanel();
            filterFieldMemberPanel.KeyIsDown += new KeyIsDownHandler(filterFieldMemberPanel_KeyIsDown);
            filterFieldMemberPanel.KeyIsPressed += new KeyIsPressedHandler(filterFieldMemberPanel_KeyIsPressed);
            filterFieldMemberPanel.FocusQuickFind += new FocusQuickFindHandler(filterFieldMemberPanel_FocusQuickFind);

            // Select-next requests from the member panel and from quick-find both go to the same
            // relay, which raises this panel's own FilterSelectNext when it has subscribers.
            filterFieldMemberPanel.FilterSelectNext += new ToolPanelElements.FieldListElements.FilterSelectNextHandle(quickFind_FilterSelectNext);
            // The member list subscribes directly to quick-find, so changes to the filter text
            // reach it without passing through this panel.
            quickFind.FilterChanged += new ToolPanelElements.FieldListElements.FilterChangedHandler(filterFieldMemberPanel.OnFilterChanged);
            quickFind.FilterSelection += new ToolPanelElements.FieldListElements.FilterSelectionHandler(filterFieldMemberPanel.OnFilterSelection);
            quickFind.FilterSelectNext += new ToolPanelElements.FieldListElements.FilterSelectNextHandle(quickFind_FilterSelectNext);

			

            Controls.Add(filterFieldMemberPanel);
			
			ResumeLayout();

		}

        private void quickFind_SpecialPaste(object sender, EventArgs e)
        {
            FilterPanel.Instance.FilterFromClipboard();

        }

        /// <summary>
        /// Called when the member list hands focus back. Ending navigation mode here means later
        /// Shift key-ups are not treated as closing a menu.
        /// </summary>
        private void filterFieldMemberPanel_FocusQuickFind()
        {
            quickFind.FilterFocus();
            isNavigatingMenu = false;
        }

        private void quickFind_SizeChanged(object sender, EventArgs e)
		{
			OnSizeChanged(e);
		}


        private void sortPanel_KeyIsUp(System.Windows.Forms.KeyEventArgs args)
        {
            // Releasing Shift ends browsing. The sort panel goes back to its earlier expansion
            // only if the browse began there, and focus returns to quick-find.
            if (!args.Shift && isNavigatingMenu)
            {
                if (browseSortPanel)
                {
                    sortPanel.Expanded = sortWasVisible;
                }
                isNavigatingMenu = false;
                quickFind.FilterFocus();
            }
        }

        private void sortPanel_KeyIsDown(System.Windows.Forms.KeyEventArgs args)
        {
            // Enter while browsing the sort panel restores its earlier expansion. Navigation mode
            // stays on until Shift is released.
            if (args.KeyCode == System.Windows.Forms.Keys.Return && isNavigatingMenu && browseSortPanel)
            {
                sortPanel.Expanded = sortWasVisible;
            }
        }

        private void valueFilterPanel_KeyIsUp(System.Windows.Forms.KeyEventArgs args)
        {
            if (!args.Shift && isNavigatingMenu)
            {
                if (browseValueFilterPanel)
                {
                    valueFilterPanel.Expanded = valueFilterWasVisible;
                }
                isNavigatingMenu = false;
                quickFind.FilterFocus();
            }
        }

        private void valueFilterPanel_KeyIsDown(System.Windows.Forms.KeyEventArgs args)
        {
            // Same restore on Enter as for the sort panel, applied to the value-filter panel.
            if (args.KeyCode == System.Windows.Forms.Keys.Return && isNavigatingMenu && browseValueFilterPanel)
            {
                valueFilterPanel.Expanded = valueFilterWasVisible;
            }
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyUp(e);
        }

        private void quickFind_KeyIsDown(System.Windows.Forms.KeyEventArgs args)
        {
            // Plain Up, Down and Right move the member list's selection while focus stays in
            // quick-find. The same keys with Shift alone start navigation into a neighbouring
            // panel. Other modifier combinations do nothing here and only meet the Alt check
            // below.
            if (args.KeyCode == System.Windows.Forms.Keys.Down
                || args.KeyCode == System.Windows.Forms.Keys.Up 
				|| args.KeyCode == System.Windows.Forms.Keys.Right)
            {
                if (args.Modifiers == System.Windows.Forms.Keys.None)
                {
                    filterFieldMemberPanel.OnKeyIsDown(args);
                }
                else if (args.Modifiers == System.Windows.Forms.Keys.Shift)
                {
                    if (args.KeyCode == System.Windows.Forms.Keys.Up)
                    {
                        // The current expansion is saved before the panel is forced open, so a
                        // panel that was already expanded stays expanded when Shift is released.
                        sortWasVisible = sortPanel.Expanded;
                        browseSortPanel = true;
                        if (!sortPanel.Expanded)
                        {
                            sortPanel.Expanded = true;
                        }
                        sortPanel.FocusSelected();
                        isNavigatingMenu = true;
                    }
                    else if (args.KeyCode == System.Windows.Forms.Keys.Down)
                    {
                        // Shift+Down moves focus into the member list and also forwards the key,
                        // so the list acts on it at once.
                        browseSortPanel = false;
                        isNavigatingMenu = true;
                        filterFieldMemberPanel.Focus();
                        filterFieldMemberPanel.OnKeyIsDown(args);
                    }
                    else if (args.KeyCode == System.Windows.Forms.Keys.Right)
                    {
                        valueFilterWasVisible = valueFilterPanel.Expanded;
                        browseValueFilterPanel = true;
                        if (!valueFilterPanel.Expanded)
                        {
                            valueFilterPanel.Expanded = true;
                        }
                        valueFilterPanel.FocusSelected();
                        isNavigatingMenu = true;
                    }
                }
            }
            // Any key held with Alt goes to the member list, separately from the arrow handling
            // above. Alt+Up, for example, skips the first block because Modifiers is Alt, and is
            // forwarded here.
            if (args.Alt)
            {
                filterFieldMemberPanel.OnKeyIsDown(args);
            }
        }

        private void quickFind_KeyIsUp(System.Windows.Forms.KeyEventArgs args)
        {
            // Key-ups are forwarded unless Alt is held, the reverse of the Alt rule for key-downs.
            if (!args.Alt)
            {
                filterFieldMemberPanel.OnKeyIsUp(args);
            }
            // Releasing Shift after a Shift+Up browse puts the sort panel back to its earlier
            // expansion.
            if (!args.Shift && isNavigatingMenu && browseSortPanel)
            {
                sortPanel.Expanded = sortWasVisible;
            }
        }

        internal SplitItem Field
        {
            get
            {
                // Returns null before the member panel exists, instead of throwing.
                return filterFieldMemberPanel == null ? null : filterFieldMemberPanel.Field;
            }
            set
            {
                // Needs an active tab with a session; the session decides where the item sits in
                // the filter panel.
                FilterPanelFieldLocation fieldPosition =
                    TabPanel.MainInstance.ActiveTab.Session.GetFieldPostitionFromSplitItem(value);
                switch (fieldPosition)
                {
                    // For an item with no defined location, only quick-find and the member list
                    // stay visible; any other location shows all three option panels. Visibility
                    // also decides which controls OnLayout stacks.
                    case FilterPanelFieldLocation.Undefined:
                        {
                            sortPanel.Visible = false;
                            valueFilterPanel.Visible = false;
                            collapseModePanel.Visible = false;
                            break;
                        }
                    default:
                        {
                            sortPanel.Visible = true;
                            valueFilterPanel.Visible = true;
                            collapseModePanel.Visible = true;
                            break;
                        }
                }

                // Visibility is settled before the item is handed to the child panels.
                if (filterFieldMemberPanel != null) filterFieldMemberPanel.Field = value;
                if (sortPanel != null) sortPanel.Field = value;
                if (valueFilterPanel != null) valueFilterPanel.Field = value;
                if (collapseModePanel != null) collapseModePanel.Field = value;
            }
        }

        /// <summary>
        /// Escape in the member list clears the filter and returns to quick-find. Up also returns
        /// focus there, without clearing.
        /// </summary>
        private void filterFieldMemberPanel_KeyIsDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                ClearFilter();
                FilterFocus();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Up)
            {
                FilterFocus();
            }
        }

        private void quickFind_FilterSelectNext(int index)
        {
            if (FilterSelectNext != null)
            {
                FilterSelectNext(2);
            }
        }

        /// <summary>
        /// Characters typed while the member list has focus are passed to quick-find, so typing
        /// keeps extending the filter.
        /// </summary>
        private void filterFieldMemberPanel_KeyIsPressed(System.Windows.Forms.KeyPressEventArgs e)
        {
            quickFind.KeyIsPressed(e);
        }

        internal void ClearFilter()
        {
            quickFind.ClearFilter();
        }

        internal void FilterFocus()
        {
            quickFind.FilterFocus();
        }


        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
        }


        /// <summary>
        /// Each visible stacked control gets the full width and a top one pixel below the previous
        /// control, starting at 1. The member panel takes the rest. Example: visible heights 20,
        /// 20, 20 and 24 give tops 1, 22, 43 and 64, top ends at 89, and the member panel gets
        /// bounds (0, 89, Width, Height - 89). With the three option panels hidden, quick-find sits
        /// at 1 and the list starts at quick-find's height plus 2.
        /// </summary>
        protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
        {
            int top = 1;
            foreach (System.Windows.Forms.Control control in topElements)
            {
                if (control.Visible)
                {
                    control.Width = Width;
                    control.Top = top;
                    top += control.Height + 1;
                }
            }
            //---FilterFieldMemberPanel
            filterFieldMemberPanel.SetBounds(0, top, Width, Height - top);
            base.OnLayout(levent);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
        }
    }
}
