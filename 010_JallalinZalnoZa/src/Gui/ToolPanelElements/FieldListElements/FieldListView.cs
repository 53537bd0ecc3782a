/*
 * Draws a scrollable, flat list of tool-panel rows (hierarchies and members) on a custom-painted
 * WinForms panel and turns clicks, keys, drags and context-menu picks into fields added to the
 * active tab's session. Every row handed to AddItem is kept in allItems. updateStandardList and
 * updateFilteredList flatten those trees into standardItems or filteredItems, and items points at
 * whichever one is shown; expanding and collapsing then edit that same list in place. The mouse
 * sets the hover row (activeItem), while clicks and arrow keys set the selected row
 * (selectedItem). UpdatePanel sizes the scrollbar and positions the rows starting at
 * scrollBar.Value before OnPaint draws them. Adding a field goes through addToActive, and modifier
 * keys choose whether the session is cleared first and whether every member row is added.
 */
using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

using System.Windows.Forms;
using System.Drawing;

using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Library;
using Jallalin.ZalnoZa.Gui.Help;
using Jallalin.ZalnoZa.Gui.ScrollBar;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    /// <summary>
    /// Signature of FocusQuickFind; it takes no arguments because the list drops its own selection
    /// before raising the event.
    /// </summary>
    internal delegate void FocusQuickFindHandler();
    internal class FieldListView : Panel
    {
        /// <summary>
        /// Raised by OnKeyDown when Up is pressed on the first row, after the selection has been
        /// cleared, so a subscriber can move keyboard focus out of the list.
        /// </summary>
        internal event FocusQuickFindHandler FocusQuickFind;
        /// <summary>
        /// Rows currently shown and navigated. This is the same List object as standardItems or
        /// filteredItems, not a copy, so expandItemHierarchy and collapseItemHierarchy also change
        /// that list.
        /// </summary>
        private List<ToolPanelItem> items = new List<ToolPanelItem>();
        /// <summary>
        /// Result of the last search: each hierarchy with at least one match, followed by its
        /// matching descendants in tree order.
        /// </summary>
        private List<ToolPanelItem> filteredItems = new List<ToolPanelItem>();
        /// <summary>
        /// Unfiltered view; after updateStandardList it holds only level-0 rows, and deeper rows
        /// appear when a hierarchy is expanded.
        /// </summary>
        private List<ToolPanelItem> standardItems = new List<ToolPanelItem>();
        /// <summary>
        /// Every row passed to AddItem, in the order added; both list builders walk these roots
        /// recursively.
        /// </summary>
        private List<ToolPanelItem> allItems = new List<ToolPanelItem>();
        /// <summary>
        /// Row highlighted by a click or the arrow keys. It is cleared on focus loss, and OnKeyDown
        /// does nothing while it is null.
        /// </summary>
        private ToolPanelItem selectedItem;
        /// <summary>
        /// Row under the mouse pointer. It stays null over empty space and over disabled members,
        /// so those rows cannot be clicked, selected or dragged.
        /// </summary>
        private ToolPanelItem activeItem;
        /// <summary>
        /// Row the context menu was last built for; the menu click handlers read its field because
        /// the menu items carry only a category index.
        /// </summary>
        private ToolPanelItem contextItem;
        /// <summary>
        /// Index recorded by the last GetItem call, or -1 when that lookup was out of range;
        /// onMouseDown uses it as the position of activeItem when expanding or collapsing.
        /// </summary>
        private int activeIndex = -1;
        /// <summary>
        /// Height of one row, taken from the first row; hit testing and page size both assume every
        /// row is this tall.
        /// </summary>
        private int itemHeight;
        private ScrollBar.VerticalScrollBar scrollBar = new ScrollBar.VerticalScrollBar();
        protected Session currentSession;
        private QuickInfo quickInfo;
        /// <summary>
        /// Field type handed to each QuickInfo tooltip.
        /// </summary>
        private FieldType type;

        /// <summary>
        /// The parameterless constructor runs first, so the scrollbar, event hookups and empty
        /// lists exist before the field type is stored.
        /// </summary>
        internal FieldListView(FieldType fieldType) : this()
        {
            this.type = fieldType;
        }

        internal FieldListView()
        {
            this.BackColor = Jallalin.ZalnoZa.Design.DesignLibraries.GeneralDesign.Instance.PanelBackColor;
            this.DoubleBuffered = true;
            // Layout is suspended only while the scrollbar is configured and added as a child
            // control.
            this.SuspendLayout();

            // The scrollbar counts rows, one row per step; Maximum and LargeChange are set later
            // from the row count and panel height.
            scrollBar.Value = 0;
            scrollBar.Minimum = 0;
            scrollBar.SmallChange = 1;
            this.Controls.Add(scrollBar);
            this.ResumeLayout();

            // Every scroll position change re-lays out and repaints the visible rows.
            scrollBar.OnScrollBarChanged += new ScrollBarChangedHandler(verticalScrollBar_OnScrollBarChanged);
            // allItems is still empty here, so items starts out as an empty standard list.
            updateStandardList();
            items = standardItems;

            this.MouseDown += new System.Windows.Forms.MouseEventHandler(onMouseDown);
            this.MouseMove += new MouseEventHandler(onMouseMove);
            this.MouseHover += new EventHandler(onMouseHover);
            this.MouseLeave += new EventHandler(onMouseLeave);
            this.MouseWheel += new MouseEventHandler(onMouseWheel);
            // Subscribing and then calling the handler once sets currentSession for the tab that
            // is already active.
            TabPanel.MainInstance.ActiveTabChanged += new ActiveTabChangedHandler(TabPanel_ActiveTabChanged);
            TabPanel_ActiveTabChanged(TabPanel.MainInstance.ActiveTab);
        }

        /// <summary>
        /// Hit-tests the point, moves the MouseIsOver flag from the old row to the new one and
        /// invalidates only those two rectangles. It does nothing while the pointer stays on the
        /// same row. Any change closes an open tooltip, and a new one is created for the new row
        /// when tooltips are enabled.
        /// </summary>
        private void UpdateActiveItem(int x, int y)
        {
            var activeNew = this.GetItemAt(x, y);
            if (activeNew != activeItem)
            {
                if (activeItem != null)
                {
                    activeItem.MouseIsOver = false;
                    this.Invalidate(activeItem.Rectangle);
                }
                if (quickInfo != null) { quickInfo.CloseQuickHelp(); }

                if (activeNew != null)
                {
                    // A disabled member is not highlighted and leaves activeItem null, but it
                    // still gets a tooltip below.
                    if (!(activeNew is ItemMember && ((ItemMember)activeNew).State == ItemMemberState.Disabled))
                    {
                        activeNew.MouseIsOver = true;
                        this.Invalidate(activeNew.Rectangle);
                        activeItem = activeNew;
                    }
                    else
                    {
                        activeItem = null;
                    }

                    if (Properties.General.Default.ShowTooltip) 
                    {
                        quickInfo = new QuickInfo(activeNew.Field, this, this.type);
                        // The tooltip anchor is 3 pixels left of and 10 pixels below the row's
                        // top-left corner, converted to screen coordinates.
                        quickInfo.PointAt = this.PointToScreen(new Point(activeNew.X - 3, activeNew.Y + 10));
                    }
                }
                else
                {
                    activeItem = null;
                }
            }
        }

        /// <summary>
        /// Runs on mouse hover and reads the current hover row into a local; it returns without
        /// further effect whether or not a row is hovered.
        /// </summary>
        private void ShowQuickInfo()
        {
            var activeItem = this.activeItem;
            if (activeItem == null)
                return;
        }

        #region Search

        /// <summary>
        /// Depth-first search over recItems that returns a flat, pre-order list. Leaves are kept
        /// when their name matches, or, when member search is on, when some member of a split field
        /// matches. A hierarchy's own name is never tested: it is kept only if some descendant
        /// matches, and it is then emitted just before those matches. Rows that don't match have
        /// their member-match state reset, so no stale restriction survives a new query.
        /// </summary>
        private List<ToolPanelItem> updateFilteredListRecurse(QuickFind quickFind, List<ToolPanelItem> recItems)
        {
            var filteredList = new List<ToolPanelItem>();

            for (var fieldIndex = 0; fieldIndex < recItems.Count; fieldIndex++)
            {
                if (recItems[fieldIndex] is ItemHierarchy)
                {
                    // Children() gives every child, not only the visible ones, so rows hidden by
                    // an earlier collapse are searched too.
                    var matchingItems = updateFilteredListRecurse(quickFind, ((ItemHierarchy)recItems[fieldIndex]).Children());
                    if (matchingItems.Count > 0)
                    {
                        ((ItemHierarchy)recItems[fieldIndex]).IsExpanded = true;
                        ((ItemHierarchy)recItems[fieldIndex]).VisibleChildren().Clear();
                        for (var i = 0; i < matchingItems.Count; i++)
                        {
                            ((ItemHierarchy)recItems[fieldIndex]).AddVisibleChild(matchingItems[i]);
                        }
                        filteredList.Add(recItems[fieldIndex]);
                        filteredList.AddRange(matchingItems);
                    }
                }
                else if (quickFind.Match(recItems[fieldIndex].Field.Name))
                {
                    filteredList.Add(recItems[fieldIndex]);
                    // A name match drops any earlier member matches.
                    // Otherwise addSplitFieldToActive would still restrict the added field to
                    // stale members.
                    recItems[fieldIndex].MatchingMembers.Clear(); //we now know this is not a structure hierarchy
                    recItems[fieldIndex].FilteredOnMembers = false;
                }
                else if (quickFind.SearchMembers && recItems[fieldIndex].Field is SplitItem)
                {
                    var memberMatchCollection = new List<MemberField>();

                    foreach (var memberField in ((SplitItem)recItems[fieldIndex].Field).Members)
                    {
                        // Members with an empty name are never tested against the query.
                        if (memberField.Name != "" && quickFind.Match(memberField.Name))
                        {
                            memberMatchCollection.Add(memberField);
                        }
                    }

                    if (memberMatchCollection.Count > 0)
                    {
                        // The list reference is replaced rather than filled in place, so a
                        // previous MatchingMembers list is not changed.
                        recItems[fieldIndex].MatchingMembers = memberMatchCollection;
                        recItems[fieldIndex].FilteredOnMembers = true;
                        filteredList.Add(recItems[fieldIndex]);
                    }
                    else
                    {
                        recItems[fieldIndex].MatchingMembers.Clear();
                        recItems[fieldIndex].FilteredOnMembers = false;
                    }
                }
                else
                {
                    recItems[fieldIndex].MatchingMembers.Clear();
                    recItems[fieldIndex].FilteredOnMembers = false;
                }
            }

            return filteredList;
        }
        /// <summary>
        /// Rebuilds filteredItems from scratch on every query; nothing from an earlier search is
        /// kept.
        /// </summary>
        private void updateFilteredList(QuickFind quickFind)
        {
            filteredItems = updateFilteredListRecurse(quickFind, allItems);
        }

        #endregion


        /// <summary>
        /// Rebuilds the unfiltered tree state. Every hierarchy is collapsed, its visible children
        /// are reset to its direct children only (Level + 1), and member filtering is cleared on
        /// leaves. A hierarchy whose recursion yields nothing is dropped. For example, R (level 0)
        /// &gt; A (level 1) &gt; x (level 2) returns [R, A, x], with R's visible children [A] and
        /// A's visible children [x].
        /// </summary>
        private List<ToolPanelItem> updateStandardListRecurse(List<ToolPanelItem> recItems)
        {
            var standardList = new List<ToolPanelItem>();

            for (var fieldIndex = 0; fieldIndex < recItems.Count; fieldIndex++)
            {
                if (recItems[fieldIndex] is ItemHierarchy)
                {
                    ((ItemHierarchy)recItems[fieldIndex]).IsExpanded = false;
                    // Recursing first means grandchildren are already in matchingItems; the level
                    // check below stops them from becoming direct visible children.
                    var matchingItems = updateStandardListRecurse(((ItemHierarchy)recItems[fieldIndex]).Children());
                    if (matchingItems.Count > 0)
                    {
                        ((ItemHierarchy)recItems[fieldIndex]).VisibleChildren().Clear();
                        for (var i = 0; i < matchingItems.Count; i++)
                        {
                            if (matchingItems[i].Level == (recItems[fieldIndex].Level+1))
                                ((ItemHierarchy)recItems[fieldIndex]).AddVisibleChild(matchingItems[i]);
                        }
                        standardList.Add(recItems[fieldIndex]);
                        standardList.AddRange(matchingItems);
                    }
                }
                else 
                {
                    standardList.Add(recItems[fieldIndex]);
                    // Leaves lose their member restriction here, so leaving search mode also stops
                    // addSplitFieldToActive from narrowing members.
                    recItems[fieldIndex].FilteredOnMembers = false;
                    recItems[fieldIndex].MatchingMembers.Clear();
                }
            }

            return standardList;
        }
        /// <summary>
        /// Keeps only level-0 rows of the flattened result, because every hierarchy starts
        /// collapsed; in the R &gt; A &gt; x example only R remains.
        /// </summary>
        private void updateStandardList()
        {
            standardItems = updateStandardListRecurse(allItems);

            // Iterates backwards so RemoveAt doesn't shift the rows still to be checked.
            for (var i = standardItems.Count - 1; i >= 0;  i--)
            {
                if (standardItems[i].Level != 0)
                    standardItems.RemoveAt(i);
            }
            
        }

        /// <summary>
        /// index must be item's position in items. The loop removes the rows after it while their
        /// level is deeper, which is every displayed descendant at any depth, and stops at the next
        /// row of equal or shallower level. For example, in [R0, A1, x2, B1, S0], collapsing R at
        /// index 0 removes A, x and B and stops at S.
        /// </summary>
        protected void collapseItemHierarchy(ItemHierarchy item, int index)
        {
            if (!(item.IsExpanded))
                return;
                        
            item.IsExpanded = false;

            while (items.Count > index + 1 && items[index + 1].Level > items[index].Level)
                items.RemoveAt(index + 1);

            // Maximum is one more than the row count; MeasureScrollBar compares the page size
            // against it to decide whether the bar is shown.
            scrollBar.Maximum = items.Count + 1;
        }

        /// <summary>
        /// Inserts the hierarchy's visible children right after it. Child hierarchies are first
        /// marked collapsed because their own children are not inserted, which keeps each row's
        /// IsExpanded flag consistent with what the list shows.
        /// </summary>
        protected void expandItemHierarchy(ItemHierarchy item, int index)
        {
            if (item.IsExpanded)
                return;

            item.IsExpanded = true;

            List<ToolPanelItem> matchingItems = item.VisibleChildren();

            for (var i = 0; i < matchingItems.Count; i++)
                if (matchingItems[i] is ItemHierarchy)
                    ((ItemHierarchy)matchingItems[i]).IsExpanded = false;

            // The inserted rows are the same objects held in VisibleChildren, so flags set on them
            // later are shared.
            items.InsertRange(index + 1, matchingItems);
            scrollBar.Maximum = items.Count + 1;
        }

        private void TabPanel_ActiveTabChanged(TabBase tab)
        {
            // Tracks the newly active tab's session; the field-adding code reads the session
            // through TabPanel.MainInstance.ActiveTab instead.
            currentSession = tab.Session;
        }

        /// <summary>
        /// Entry point for another control to hand keyboard control to the list. Whatever key
        /// arrives, it takes focus and selects the first row; it does nothing more when there are
        /// no rows.
        /// </summary>
        internal void KeyIsDown(KeyEventArgs args) 
        {
            this.Focus();
            if (items == null || items.Count == 0)
                return;
            selectedItem = items[0];
            selectedItem.IsSelected = true;
            this.Invalidate(selectedItem.Rectangle);
        }

        /// <summary>
        /// Keyboard handling for the selected row. Return adds a member row or toggles a hierarchy,
        /// Up and Down move the selection and scroll by one row, Right expands a hierarchy or opens
        /// a member's context menu, and Left collapses. The plain Return case checks the event's
        /// modifiers, while the other cases read the live keyboard state.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (selectedItem == null)
                return;
            if (e.KeyCode == Keys.Return)
            {
                if (selectedItem is ItemMember)
                {
                    if (e.Modifiers == Keys.None)
                    {
                        addToActive(selectedItem);
                    }
                    else if (Control.ModifierKeys == Keys.Control)
                    {
                        // Ctrl+Return first empties the filter area (for a split field) or all
                        // data fields (for a measure), then adds the selected row.
                        clearActive(selectedItem, FieldPosition.Filters);
                        addToActive(selectedItem);
                    }
                    else if (Control.ModifierKeys == Keys.Shift)
                    {
                        // Shift+Return adds the field of every member row currently listed, not
                        // only the selected one.
                        foreach (ToolPanelItem toolPanelItem in items)
                        {
                            if (toolPanelItem is ItemMember)
                                addToActive(toolPanelItem);
                        }
                    }
                    else if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
                    {
                        // Ctrl+Shift+Return clears rows, columns and filters (or all data fields),
                        // based on the selected row's field type, before adding every listed
                        // member.
                        clearActive(selectedItem);
                        foreach (ToolPanelItem toolPanelItem in items)
                        {
                            if (toolPanelItem is ItemMember)
                                addToActive(toolPanelItem);
                        }
                    }
                }
                else if (selectedItem is ItemHierarchy)
                {
                    // IndexOf supplies the position that the expand and collapse helpers need;
                    // UpdatePanel then re-lays out the changed list.
                    if (((ItemHierarchy)selectedItem).IsExpanded)
                        collapseItemHierarchy((ItemHierarchy)selectedItem, items.IndexOf(selectedItem));
                    else
                        expandItemHierarchy((ItemHierarchy)selectedItem, items.IndexOf(selectedItem));
                    UpdatePanel();
                }
            }

            if (e.KeyCode == Keys.Down)
            {
                
                int index = items.IndexOf(selectedItem);
                if (index + 1 < items.Count)
                {
                    selectedItem.IsSelected = false;
                    selectedItem = items[index + 1];
                    selectedItem.IsSelected = true;
                    // One rectangle spanning the old and new rows repaints both, because the two
                    // rows are adjacent.
                    this.Invalidate(new Rectangle(items[index].Rectangle.X, items[index].Rectangle.Y, items[index].Rectangle.Width, selectedItem.Rectangle.Bottom - items[index].Rectangle.Top));
                    // Scrolls when the new row falls just below the visible page (Value to Value +
                    // LargeChange - 1). For example, with Value 0 and LargeChange 10, moving from
                    // row 9 to row 10 sets Value to 1.
                    if ((index + 1) >= scrollBar.Value + scrollBar.LargeChange)
                        scrollBar.Value++;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }

            if (e.KeyCode == Keys.Up)
            {
                int index = items.IndexOf(selectedItem);
                if (index - 1 >= 0)
                {
                    selectedItem.IsSelected = false;
                    selectedItem = items[index - 1];
                    selectedItem.IsSelected = true;
                    this.Invalidate(new Rectangle(selectedItem.Rectangle.X, selectedItem.Rectangle.Y, selectedItem.Rectangle.Width, items[index].Rectangle.Bottom - selectedItem.Rectangle.Top));
                    // Scrolls back when the new row is above the first visible one; with Value 5,
                    // moving from row 5 to row 4 sets Value to 4.
                    if ((index - 1) < scrollBar.Value)
                        scrollBar.Value--;
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else if (index == 0)
                {
                    selectedItem.IsSelected = false;
                    this.Invalidate(selectedItem.Rectangle);
                    selectedItem = null;

                    if (this.FocusQuickFind != null)
                        this.FocusQuickFind();
                }
            }


            if (e.KeyCode == Keys.Right)
            {
                if (selectedItem is ItemHierarchy)
                {
                    ItemHierarchy item = (ItemHierarchy)selectedItem;
                    int index = items.IndexOf(selectedItem);

                    // Only a collapsed hierarchy with children is expanded; otherwise Right does
                    // nothing for a hierarchy.
                    if (item.HasChildren() && !item.IsExpanded)
                    {
                        expandItemHierarchy(item, index);
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        UpdatePanel();
                    }
                }
                else if (selectedItem is ItemMember)
                {
                    showContextMenu(selectedItem);
                }
            }

            if (e.KeyCode == Keys.Left)
            {
                if (selectedItem is ItemHierarchy)
                {
                    ItemHierarchy item = (ItemHierarchy)selectedItem;
                    int index = items.IndexOf(selectedItem);

                    if (item.IsExpanded)
                    {
                        collapseItemHierarchy(item, index);
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        UpdatePanel();
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the shared context menu for item and opens it at the panel's right edge, level
        /// with the item's bottom. Each "Add to" entry's Tag is its position in the list of active
        /// categories, and the click handlers query that list again and index into it. This relies
        /// on the active categories staying the same while the menu is open. For fields that are
        /// neither split nor measure fields, the menu is only emptied and not shown.
        /// </summary>
        private void showContextMenu(ToolPanelItem item)
        {
            if (this.ContextMenu == null)
            {
                this.ContextMenu = new System.Windows.Forms.ContextMenu();
            }

            contextItem = item;
            this.ContextMenu.MenuItems.Clear();

            if (item.Field is SplitItem)
            {
                var count = 0;
                foreach (SplitFieldCategories category in Session.GetSelectedEnumValues<SplitFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveSplitFieldCategories))
                {
                    MenuItem menuItem = new MenuItem("Add to " + Session.GetSplitFieldCategoryName(category), this.miSplitField_Click);
                    menuItem.Tag = count;
                    this.ContextMenu.MenuItems.Add(menuItem);
                    count++;
                }
                this.ContextMenu.Show(this, new Point(this.Width, item.Y + item.Height), LeftRightAlignment.Right);
                return;
            }

            if (item.Field is MeasureField)
            {
                var count = 0;
                foreach (MeasureFieldCategories category in Session.GetSelectedEnumValues<MeasureFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveMeasureFieldCategories))
                {
                    MenuItem menuItem = new MenuItem("Add to " + Session.GetMeasureFieldCategoryName(category), this.miMeasureField_Click);
                    menuItem.Tag = count;
                    this.ContextMenu.MenuItems.Add(menuItem);
                    count++;
                }

                // Custom calculated measures also get Edit and Remove entries, whose Tag is the
                // field itself rather than an index.
                if (item.Field is CustomCalculatedMeasureField)
                {
                    var miE = new MenuItem("Edit");
                    miE.Click += miEdit_Click;
                    miE.Tag = item.Field;
                    this.ContextMenu.MenuItems.Add(miE);

                    var miR = new MenuItem("Remove");
                    miR.Click += mi_Click;
                    miR.Tag = item.Field;
                    this.ContextMenu.MenuItems.Add(miR);

                    count++;
                }

                this.ContextMenu.Show(this, new Point(this.Width, item.Y + item.Height), LeftRightAlignment.Right);
                return;
            }
        }

        /// <summary>
        /// Opens the editor dialog for the field stored in the menu item's Tag; Show returns
        /// immediately, so this handler doesn't wait for the dialog to close.
        /// </summary>
        private void miEdit_Click(object sender, EventArgs e)
        {
            CustomCalcDialog ccd = new CustomCalcDialog(((CustomCalculatedMeasureField)((MenuItem)sender).Tag));
            ccd.Show();
        }

        /// <summary>
        /// Linear search that returns the first Hierarchy in list with exactly this name, or null.
        /// </summary>
        private Hierarchy getHierarchyByName(String name, FieldList list)
        {
            foreach (CubeField cf in list)
            {
                if (cf is Hierarchy && cf.Name == name)
                    return (Hierarchy)cf;
            }

            return null;
        }

        /// <summary>
        /// Removes a custom calculated measure in three places: the custom-calculated hierarchy (if
        /// it exists), the active session at the category it currently occupies, and, through
        /// SaveCustomCalculatedItems, the stored set. TestFetch is called after the session change.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            Hierarchy h = CubeStructure.GetCustomCalculatedItemsHierarchy();
            CustomCalculatedMeasureField cc = (CustomCalculatedMeasureField)((MenuItem)sender).Tag;

            if (h != null)
                h.SubFields.Remove(cc);

            MeasureFieldCategories cat = TabPanel.MainInstance.ActiveTab.Session.GetCategoryFromMeasureField(cc);
            TabPanel.MainInstance.ActiveTab.Session.RemoveField(cc, cat);
            ToolPanel.Instance.TestFetch();

            CubeStructure.SaveCustomCalculatedItems();
        }


        /// <summary>
        /// Acts only when the pointer is over a row (activeItem, set by mouse moves), so clicks on
        /// empty space or disabled members only take focus. The clicked row becomes the selection.
        /// A right click opens its context menu. A left click toggles a hierarchy or starts a drag
        /// of a field row.
        /// </summary>
        private void onMouseDown(object sender, MouseEventArgs e)
        {
            this.Focus();

            if (activeItem != null)
            {
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = false;
                    this.Invalidate(selectedItem.Rectangle);
                }
                selectedItem = activeItem;
                selectedItem.IsSelected = true;
                this.Invalidate(selectedItem.Rectangle);

                if (e.Button == MouseButtons.Right)
                {
                    showContextMenu(activeItem);
                }

                #region Left-Mouse-Button
                if (e.Button == MouseButtons.Left)
                {
                    if (activeItem is ItemHierarchy)
                    {
                        ItemHierarchy hie = (ItemHierarchy)this.activeItem;

                        if (hie.HasChildren() && activeIndex != -1)
                        {
                            // A hierarchy toggles on a click inside its group icon or on a
                            // double-click. activeIndex comes from the hit test of the last mouse
                            // move, which found this same row.
                            if (hie.IconGroup.Contains(e.Location) || e.Clicks == 2)
                            {
                                if (hie.IsExpanded == false)
                                {
                                    expandItemHierarchy(hie, activeIndex);
                                }
                                else
                                {
                                    collapseItemHierarchy(hie, activeIndex);
                                }
                                UpdatePanel();
                                return;
                            }
                        }
                    }
                    else if (this.activeItem != null && this.activeItem.Field != null)
                    {
                        // A double-click adds the field immediately, and the drag below still
                        // starts afterwards.
                        if (e.Clicks == 2) // OnDoubleClic
                        {
                            if (activeItem.Field is MeasureField) 
                            {
                                addToActive(activeItem);
                                
                            }
                            else if (activeItem.Field is SplitItem)
                            {
                                addToActive(activeItem);
                            }
                        }

                        // DoDragDrop blocks until the drop ends, so DraggedObject exposes the row
                        // to drop targets only for the duration of the drag; the drag data itself
                        // is just the field name.
                        DragAndDrop.DraggedObject = activeItem;
                        DoDragDrop(activeItem.Field.Name, DragDropEffects.Copy);
                        DragAndDrop.DraggedObject = null;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Handles an "Add to &lt;category&gt;" pick for a split field. The Tag index selects the
        /// category from a fresh query of the active categories. Ctrl first clears only the area
        /// that category maps to. Shift adds every member row in the list to that category.
        /// Ctrl+Shift clears rows, columns and filters before adding them all.
        /// </summary>
        private void miSplitField_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.None)
            {
                var which = (int)((MenuItem)sender).Tag;
                Collection<SplitFieldCategories> activeCategory = Session.GetSelectedEnumValues<SplitFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveSplitFieldCategories);
                addSplitFieldToActive((SplitItem)contextItem.Field, contextItem, activeCategory[which]);
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                var which = (int)((MenuItem)sender).Tag;
                Collection<SplitFieldCategories> activeCategory = Session.GetSelectedEnumValues<SplitFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveSplitFieldCategories);
                this.clearActive(contextItem.Field, TabPanel.MainInstance.ActiveTab.Session.PositionFromCategory(activeCategory[which]));
                addSplitFieldToActive((SplitItem)contextItem.Field, contextItem, activeCategory[which]);
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                foreach (ToolPanelItem toolPanelItem in items)
                {
                    if (toolPanelItem is ItemMember)
                    {
                        var which = (int)((MenuItem)sender).Tag;
                        Collection<SplitFieldCategories> activeCategory = Session.GetSelectedEnumValues<SplitFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveSplitFieldCategories);
                        // Each listed member's field is cast to SplitItem, so in this mode every
                        // member row in the list is expected to hold a split field.
                        addSplitFieldToActive((SplitItem)toolPanelItem.Field, toolPanelItem, activeCategory[which]);
                    }
                }
            }
            else if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                this.clearActive(contextItem.Field);
                foreach (var toolPanelItem in items)
                {
                    if (toolPanelItem is ItemMember)
                    {
                        var which = (int)((MenuItem)sender).Tag;
                        Collection<SplitFieldCategories> activeCategory = Session.GetSelectedEnumValues<SplitFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveSplitFieldCategories);
                        addSplitFieldToActive((SplitItem)toolPanelItem.Field, toolPanelItem, activeCategory[which]);
                    }
                }
            }
        }

        /// <summary>
        /// Measure counterpart of miSplitField_Click. It calls Session.AddField directly, so no
        /// member filtering applies. Unlike the split case, Ctrl here clears every data field
        /// rather than one area.
        /// </summary>
        private void miMeasureField_Click(object sender, EventArgs e)
        {
            if (Control.ModifierKeys == Keys.None)
            {
                var which = (int)((MenuItem)sender).Tag;
                Collection<MeasureFieldCategories> activeCategory = Session.GetSelectedEnumValues<MeasureFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveMeasureFieldCategories);
                TabPanel.MainInstance.ActiveTab.Session.AddField((MeasureField)contextItem.Field, activeCategory[which]);
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                clearActive(contextItem.Field);
                var which = (int)((MenuItem)sender).Tag;
                Collection<MeasureFieldCategories> activeCategory = Session.GetSelectedEnumValues<MeasureFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveMeasureFieldCategories);
                TabPanel.MainInstance.ActiveTab.Session.AddField((MeasureField)contextItem.Field, activeCategory[which]);
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                foreach (var toolPanelItem in items)
                {
                    if (toolPanelItem is ItemMember)
                    {
                        var which = (int)((MenuItem)sender).Tag;
                        Collection<MeasureFieldCategories> activeCategory = Session.GetSelectedEnumValues<MeasureFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveMeasureFieldCategories);
                        TabPanel.MainInstance.ActiveTab.Session.AddField((MeasureField)toolPanelItem.Field, activeCategory[which]);
                    }
                }
            }
            else if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                clearActive(contextItem.Field);
                foreach (var toolPanelItem in items)
                {
                    if (toolPanelItem is ItemMember)
                    {
                        var which = (int)((MenuItem)sender).Tag;
                        Collection<MeasureFieldCategories> activeCategory = Session.GetSelectedEnumValues<MeasureFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveMeasureFieldCategories);
                        TabPanel.MainInstance.ActiveTab.Session.AddField((MeasureField)toolPanelItem.Field, activeCategory[which]);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the hover highlight and closes any tooltip, so no row stays marked after the
        /// pointer leaves.
        /// </summary>
        private void onMouseLeave(object sender, EventArgs e)
        {
            if (activeItem != null)
            {
                activeItem.MouseIsOver = false;
                this.Invalidate(activeItem.Rectangle);
                activeItem = null;
            }
            if (quickInfo != null) { quickInfo.CloseQuickHelp(); }
        }

        private void onMouseMove(object sender, MouseEventArgs e)
        {
            UpdateActiveItem(e.X, e.Y);
        }

        private void onMouseHover(object sender, EventArgs e)
        {
            ShowQuickInfo();
        }

        /// <summary>
        /// After the scrollbar moves, the rows under the pointer have changed, so the hover row is
        /// hit-tested again at the same point.
        /// </summary>
        private void onMouseWheel(object sender, MouseEventArgs e)
        {
            if (scrollBar != null) { scrollBar.OnMouseWheel(this, e); }

            UpdateActiveItem(e.X, e.Y);
        }

        /// <summary>
        /// Update forces the invalidated area to paint now instead of waiting for the next paint
        /// message, so scrolling redraws at once.
        /// </summary>
        private void verticalScrollBar_OnScrollBarChanged(Gui.ScrollBar.ScrollBar scrollBar)
        {
            UpdatePanel();
            this.Update();
        }

        /// <summary>
        /// A DummyUnitsMeasureField is replaced by a clone of the measure field of its group's
        /// active units before insertion. The field goes in at position 0, the front of the
        /// category.
        /// </summary>
        private void addMeasureFieldToActive(MeasureField field, ToolPanelItem item, MeasureFieldCategories category)
        {
            MeasureField fieldToAdd = field;
            if (field is DummyUnitsMeasureField)
                fieldToAdd = (MeasureField) field.UnitsGroup_BigParent.ActiveUnits.MeasureField.Clone();
            TabPanel.MainInstance.ActiveTab.Session.InsertField(fieldToAdd, category, 0);
        }
        /// <summary>
        /// Adds the split field to the session and works on the instance that AddField returns.
        /// When the row was kept only because of member matches, every member is excluded and then
        /// only the matching ones are included, and the tab's data is refreshed. A plain add does
        /// not refresh here.
        /// </summary>
        private void addSplitFieldToActive(SplitItem field, ToolPanelItem item, SplitFieldCategories category)
        {
            var fieldToAdd = (SplitItem)TabPanel.MainInstance.ActiveTab.Session.AddField(field, category);

            if (item.FilteredOnMembers)
            {
                fieldToAdd.ExcludeAll();
                foreach (var mf in item.MatchingMembers)
                    fieldToAdd.IncludeMember(mf);

                TabPanel.MainInstance.ActiveTab.RefreshData();
            }
        }

        private void addToActive(CubeField field) {
            this.addToActive(field, null);
        }
        private void addToActive(ToolPanelItem item)
        {
            if (item != null)
                this.addToActive(item.Field, item);
        }
        /// <summary>
        /// Adds a measure or split field to the first of the active categories for its kind (index
        /// 0); fields of any other type are ignored. item may be null, in which case no member
        /// filtering applies.
        /// </summary>
        private void addToActive(CubeField field, ToolPanelItem item)
        {
            if (field is MeasureField)
            {
                Collection<MeasureFieldCategories> cat = Session.GetSelectedEnumValues<MeasureFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveMeasureFieldCategories);

                this.addMeasureFieldToActive((MeasureField)field, item, cat[0]);
            }
            else if (field is SplitItem)
            {
                Collection<SplitFieldCategories> category = Session.GetSelectedEnumValues<SplitFieldCategories>(TabPanel.MainInstance.ActiveTab.Session.ActiveSplitFieldCategories);
                this.addSplitFieldToActive((SplitItem)field, item, category[0]);
            }
        }

        /// <summary>
        /// Empties the session areas that a new field of this kind would go into. Measures remove
        /// every data field. Split fields remove rows and columns from the front until the first
        /// slot is Empty or is the measure-interface split field, then remove every filter. Rows[0]
        /// and Cols[0] are read without a count check, so those collections are expected to always
        /// hold at least one entry.
        /// </summary>
        private void clearActive(CubeField toBeInserted)
        {
            DataManager manager = TabPanel.MainInstance.ActiveTab.Session.DataManager;

            if (toBeInserted is MeasureField)
            {
                while (manager.Datas.Count > 0)
                    manager.RemoveField(FieldPosition.Datas, manager.Datas[0]);
            }
            else if (toBeInserted is SplitItem)
            {
                while (!(manager.Rows[0].Empty) && !(manager.Rows[0] is MeasureInterfaceSplitField))
                    manager.RemoveField(FieldPosition.Rows, manager.Rows[0]);
                while (!(manager.Cols[0].Empty) && !(manager.Cols[0] is MeasureInterfaceSplitField))
                    manager.RemoveField(FieldPosition.Columns, manager.Cols[0]);
                while (manager.Filters.Count > 0)
                    manager.RemoveField(FieldPosition.Filters, manager.Filters[0]);
            }
        }

        /// <summary>
        /// Clears only one area. For split fields, rows or columns are removed until the first slot
        /// is Empty; unlike the one-argument overload, this also removes a measure-interface split
        /// field. Measures still clear all data fields whatever position is given.
        /// </summary>
        private void clearActive(CubeField toBeInserted, FieldPosition position)
        {
            DataManager manager = TabPanel.MainInstance.ActiveTab.Session.DataManager;

            if (toBeInserted is MeasureField)
            {
                while (manager.Datas.Count > 0)
                    manager.RemoveField(FieldPosition.Datas, manager.Datas[0]);
            }
            else if (toBeInserted is SplitItem)
            {
                if (position == FieldPosition.Rows)
                {
                    while (!(manager.Rows[0].Empty))
                        manager.RemoveField(FieldPosition.Rows, manager.Rows[0]);
                } 
                else if (position == FieldPosition.Columns)
                {
                    while (!(manager.Cols[0].Empty))
                        manager.RemoveField(FieldPosition.Columns, manager.Cols[0]);
                }
                else if (position == FieldPosition.Filters)
                {
                    while (manager.Filters.Count > 0)
                        manager.RemoveField(FieldPosition.Filters, manager.Filters[0]);
                }
            }
        }

        private void clearActive(ToolPanelItem toBeInserted)
        {
            this.clearActive(toBeInserted.Field);
        }
        private void clearActive(ToolPanelItem toBeInserted, FieldPosition position)
        {
            this.clearActive(toBeInserted.Field, position);
        }

        /// <summary>
        /// Applies the current list, typically after a search, using the modifier keys. No
        /// modifiers adds the first member row. Ctrl clears the filter area first. Shift adds every
        /// member row. Ctrl+Shift clears according to the first member's field type and then adds
        /// them all. With no member rows, the plain and Ctrl cases do nothing.
        /// </summary>
        internal void OnFilterSelection()
        {
            if (Control.ModifierKeys == Keys.None)
            {
                ToolPanelItem item = null;
                foreach (ToolPanelItem item1 in items)
                {
                    if (item1 is ItemMember)
                    {
                        item = item1;
                        break;
                    }
                }
                addToActive(item);
            }
            else if (Control.ModifierKeys == Keys.Control)
            {
                ToolPanelItem item = null;
                foreach (ToolPanelItem item1 in items)
                {
                    if (item1 is ItemMember)
                    {
                        item = item1;
                        break;
                    }
                }
                if (item != null)
                    clearActive(item, FieldPosition.Filters);
                addToActive(item);
                
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                foreach (ToolPanelItem item in items)
                {
                    if (item is ItemMember)
                        addToActive(item);
                }
            }
            else if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                ToolPanelItem item = null;
                foreach (ToolPanelItem item1 in items)
                {
                    if (item1 is ItemMember)
                    {
                        item = item1;
                        break;
                    }
                }
                clearActive(item);
                foreach (ToolPanelItem item1 in items)
                {
                    if (item1 is ItemMember)
                        addToActive(item1);
                }
            }
        }

        /// <summary>
        /// Switches the shown list between search results and the standard view and reports the
        /// number of results through FilterMatch; that count includes the hierarchy rows kept as
        /// parents of matches. The scrollbar range is then updated and the panel is laid out and
        /// painted at once.
        /// </summary>
        internal void OnFilterChanged(QuickFind quickFind, bool filterActive)
        {
            if (filterActive)
            {
                updateFilteredList(quickFind);
                quickFind.FilterMatch = filteredItems.Count;
                items = filteredItems;
            }
            else
            {
                // Leaving search mode rebuilds the standard list, which collapses every hierarchy
                // and clears member filtering on leaves.
                updateStandardList();
                items = standardItems;
            }

            scrollBar.Maximum = items.Count + 1;
            UpdatePanel();
            this.Update();
        }
        
        /// <summary>
        /// The selection is visible only while the list has focus.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
                this.Invalidate(selectedItem.Rectangle);
                selectedItem = null;
            }
        }

        /// <summary>
        /// Adds a root row and rebuilds the standard view, so any active search view is replaced by
        /// the unfiltered list. Maximum is set from the list shown before the rebuild.
        /// </summary>
        internal void AddItem(ToolPanelItem item)
        {
            allItems.Add(item);
            scrollBar.Maximum = items.Count + 1;
            updateStandardList();
            items = standardItems;
        }

        /// <summary>
        /// Empties allItems and standardItems in place. When items refers to standardItems, the
        /// shown list empties too, because they are the same object; filteredItems is left as it
        /// is.
        /// </summary>
        internal void Clear()
        {
            if (allItems != null)
            {
                allItems.Clear();
                standardItems.Clear();
            }
        }

        #region Get

        /// <summary>
        /// Returns the row at index in the shown list, or null when the index is out of range, and
        /// records the outcome in activeIndex.
        /// </summary>
        internal ToolPanelItem GetItem(int index)
        {
            if (index < 0 || items == null || index > (items.Count - 1))
            {
                activeIndex = -1;
                return null;
            }
            else
            {
                activeIndex = index;
                return items[index];
            }
        }

        /// <summary>
        /// Returns null for points above or below the panel; x is not used by the lookup.
        /// </summary>
        internal ToolPanelItem GetItemAt(int x, int y)
        {
            if (y < 0 || y >= this.Height)
                return null;

            return GetItem(GetIndexAt(x, y));
        }

        /// <summary>
        /// Row index = scrollBar.Value + floor(y / itemHeight). For example, with rows 18 pixels
        /// tall and Value 4, y = 40 gives 4 + 2 = 6. The result can go past the last row, and
        /// GetItem rejects that.
        /// </summary>
        internal int GetIndexAt(int x, int y)
        {
            if (y < 0 || y >= this.Height)
                return -1;

            var result = 0;
            if (scrollBar != null)
                result = scrollBar.Value + (int)Math.Floor((double)y / (double)itemHeight);
            else
                result = (int)Math.Floor((double)y / (double)itemHeight);

            return result;
        }

        #endregion

        #region Paint

        /// <summary>
        /// Recomputes the row height, then sizes the scrollbar on the UI thread (through Invoke
        /// when called from another thread), positions the visible rows and invalidates the panel.
        /// Only the same-thread path also repaints synchronously before the rows are positioned.
        /// </summary>
        internal void UpdatePanel()
        {
            if (items == null || items.Count == 0)
                itemHeight = 0;
            else
                itemHeight = items[0].Height;

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(MeasureScrollBar));
            }
            else 
            {
                MeasureScrollBar();
                this.Refresh();
            }

            MeasureItems();

            this.Invalidate();

        }

        /// <summary>
        /// Paints the whole background, then the rows in the positions set by MeasureItems.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            graphics.Clear(this.BackColor);

            paintItems(graphics);
        }

        /// <summary>
        /// Draws from the first visible row and stops after the first row whose bottom goes past
        /// the panel, so a partly visible last row is still drawn.
        /// </summary>
        private void paintItems(Graphics g)
        {
            if (items == null || items.Count == 0) return;
            for (var i = scrollBar.Value; i < items.Count; i++)
            {
                items[i].Draw(g);
                if (this.Height < items[i].Y + items[i].Height) break;
            }
        }

        /// <summary>
        /// A new height changes how many rows fit, so the scrollbar and row positions are
        /// recomputed.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdatePanel();
        }

        /// <summary>
        /// Stacks rows from the top, starting at scrollBar.Value, two pixels from the left, with
        /// width Width - 3 minus the scrollbar when it is shown. With Height 100 and 18-pixel rows,
        /// rows go at Y = 0, 18, 36, 54, 72 and 90; the sixth row ends at 108, past 100, so the
        /// loop stops after placing it. Rows above Value keep their old positions and are not
        /// drawn.
        /// </summary>
        private void MeasureItems()
        {
            if (items == null || items.Count == 0) return;
            itemHeight = items[0].Height;

            var origin = new Point();
            origin.X = 2;
            origin.Y = 0;

            var width = this.Width - 3;
            var size = 0;

            if (scrollBar.Visible)
                width -= scrollBar.Width;

            for (var i = scrollBar.Value; i < items.Count; i++)
            {
                items[i].X = origin.X;
                items[i].Y = origin.Y + size;
                items[i].Width = width;
                size += items[i].Height;
                if (this.Height < origin.Y + size) break;
            }
        }

        /// <summary>
        /// Sets the page size to the number of whole rows that fit, with a minimum of SmallChange.
        /// The bar is hidden and scrolled back to the top when one page covers Maximum. For
        /// example, 12 rows give Maximum 13; a 100-pixel panel with 18-pixel rows fits 5, so the
        /// bar shows. With 3 rows, Maximum is 4 and 5 &gt;= 4, so the bar is hidden and Value
        /// becomes 0.
        /// </summary>
        private void MeasureScrollBar()
        {
            scrollBar.Location = new Point(this.Width - scrollBar.Width, 0);

            var maxShow = (int)Math.Floor((double)this.Height / (double)itemHeight);

            scrollBar.LargeChange = ((maxShow > scrollBar.SmallChange) ? maxShow : scrollBar.SmallChange);
            if (scrollBar.LargeChange >= scrollBar.Maximum)
            {
                scrollBar.Visible = false;
                scrollBar.Value = scrollBar.Minimum;
            }
            else
            {
                scrollBar.Visible = true;
            }

            scrollBar.Height = this.Height;
        }

        #endregion
    }
}
