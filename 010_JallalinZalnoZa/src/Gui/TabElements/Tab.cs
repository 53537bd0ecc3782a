/*
 * Shows one session as a tab in a tab strip, with its caption, a close button and, once it has
 * slave tabs, a row of small layer buttons: an "M" button for the tab itself, one button per
 * slave, and an optional "+" merge button. Changing the bounds, or adding, removing or reordering
 * slaves, runs refresSlaveBounds, which lays the buttons out and clears the cached caption so that
 * the next Draw truncates it again to the width left over. The owning control passes mouse
 * positions to the CheckMouse methods, which switch the button images between standard, hover,
 * pressed and selected and return the tab layer that was hit. The tab listens to its own data
 * manager and to each slave's manager. A field moved from rows to columns is copied into the
 * filters of the other managers, and DataChanged is raised only when every manager's input request
 * has finished.
 */
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Controls.TabElements;
using WelleLia.CubeBrowser.Data.Configuration;
using Jallalin.ZalnoZa.Datastructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Jallalin.ZalnoZa.Gui.TabElements
{
    internal class Tab : TabBase
    {
        /// <summary>
        /// Cached caption, possibly cut short with "..."; null means Draw must measure it again
        /// before painting.
        /// </summary>
        private string visibleText;

        /// <summary>
        /// Per-tab copy of the close image set, so that changing its state does not affect other
        /// tabs.
        /// </summary>
        private Design.StateImages closeButton;

        private Image layerSeperator;

        private Design.StateImages mergeImage;

        /// <summary>
        /// Hit and paint rectangle of the "M" button that selects the master layer; set only by
        /// refresSlaveBounds.
        /// </summary>
        private Rectangle masterBounds;

        /// <summary>
        /// Rectangle of the "+" button, updated only while MergingTo is true.
        /// </summary>
        private Rectangle mergeBounds;

        private bool isActive;

        private bool hasCloseButton = true;

        /// <summary>
        /// Slave tabs in display order; their position in this list sets where their buttons sit
        /// from left to right.
        /// </summary>
        private List<TabSlave> slaveTabs = new List<TabSlave>();

        private ViewType activeView = ViewType.Chart;

        public bool Merging
        {
            get;
            set;
        }

        public bool MergingTo
        {
            get;
            set;
        }

        internal event EventHandler TabOrderChanged;

        internal event EventHandler DataChanged;

        /// <summary>
        /// Besides storing the view, tells the session which measure and split field categories the
        /// view accepts: the table takes values with filters, columns and rows; the chart takes
        /// whatever its chart type declares; the map takes a map size measure with filters,
        /// location and size splits.
        /// </summary>
        internal override ViewType ActiveView
        {
            get
            {
                return activeView;
            }
            set
            {
                activeView = value;
                switch (activeView)
                {
                    case ViewType.Table:
                        Session.SetMeasureFieldCategories(MeasureFieldCategories.Values);
                        Session.SetSplitFieldCategories(SplitFieldCategories.Filters | SplitFieldCategories.Columns | SplitFieldCategories.Rows);
                        break;

                    case ViewType.Chart:
                        Session.SetMeasureFieldCategories(base.chartConfiguration.Chart.MeasureFieldCategories);
                        Session.SetSplitFieldCategories(base.ChartConfiguration.Chart.SplitFieldCategories);
                        break;

                    case ViewType.Map:
                        Session.SetMeasureFieldCategories(MeasureFieldCategories.MapSize);
                        Session.SetSplitFieldCategories(SplitFieldCategories.Filters | SplitFieldCategories.GeographicLocation | SplitFieldCategories.Size);
                        break;
                }
            }
        }

        public bool Visible
        {
            get;
            set;
        }

        public bool HasCloseButton
        {
            get
            {
                return hasCloseButton;
            }
            set
            {
                hasCloseButton = value;
            }
        }

        /// <summary>
        /// Keeps the tab background image in step with the flag: Selected when active, Standard
        /// otherwise.
        /// </summary>
        internal bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
                if (value)
                {
                    TabState = Design.EnumImage.Selected;
                }
                else
                {
                    TabState = Design.EnumImage.Standard;
                }
            }
        }

        internal override bool IsLayerActive
        {
            get
            {
                return base.IsLayerActive;
            }
            // Activating the layer also makes the tab active, but deactivating it leaves IsActive
            // unchanged, so the tab can stay selected while a slave layer is shown.
            set
            {
                base.IsLayerActive = value;
                if (value)
                {
                    IsActive = value;
                }
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                return base.Bounds;
            }
            // The layer buttons are placed relative to the right edge, so each change of bounds
            // recomputes their rectangles.
            set
            {
                base.Bounds = value;
                refresSlaveBounds();
            }
        }

        internal Design.EnumImage CloseButtonState
        {
            get
            {
                return closeButton.ActiveImage;
            }
            set
            {
                closeButton.ActiveImage = value;
            }
        }

        internal Tab(Session session)
            : this(session, null, null, null)
        {
        }

        /// <summary>
        /// Clones every image set from the shared design, so that hover and selection states are
        /// held per tab. The merge image starts as Selected, so the "+" is drawn in the highlight
        /// brush. Each subscription made here is undone in Session_Closed.
        /// </summary>
        internal Tab(Session session, ChartConfiguration chartConfiguration, MapConfiguration mapConfiguration, GeneralOptions generalOptions = null)
            : base(session, chartConfiguration, mapConfiguration, generalOptions)
        {
            base.tabLeft = design.Images.TabLeft.Clone();
            base.tabMiddle = design.Images.TabMiddle.Clone();
            base.tabRight = design.Images.TabRight.Clone();
            closeButton = design.Images.Close.Clone();
            TabLayer = design.Images.TabButton.Clone();
            mergeImage = design.Images.TabButton.Clone();
            mergeImage.ActiveImage = Design.EnumImage.Selected;
            layerSeperator = (Image)design.Images.TabLayerSeperator.Clone();
            session.SessionNameUpdated += session_SessionNameUpdated;
            Visible = true;
            Manager.FieldMoved += Manager_FieldMoved;
            Manager.FieldInserted += Manager_FieldInserted;
            Manager.FieldRemoved += Manager_FieldRemoved;
            Manager.DataChanged += Manager_DataChanged;
            session.Closed += Session_Closed;
        }

        /// <summary>
        /// Detaches this tab from the session and the manager, so that a closed session stops
        /// calling into the tab.
        /// </summary>
        private void Session_Closed(Session source)
        {
            source.SessionNameUpdated -= session_SessionNameUpdated;
            Manager.FieldMoved -= Manager_FieldMoved;
            Manager.FieldInserted -= Manager_FieldInserted;
            Manager.FieldRemoved -= Manager_FieldRemoved;
            Manager.DataChanged -= Manager_DataChanged;
            session.Closed -= Session_Closed;
        }

        private void Manager_FieldRemoved(DataManager source, FieldPosition fieldPosition, CubeField field)
        {

        }

        private void Manager_FieldInserted(DataManager source, FieldPosition fieldPosition, int index, CubeField field)
        {

        }

        /// <summary>
        /// Subscribed to the master manager and to every slave manager. When a field goes from rows
        /// to columns in any of them, the same field, looked up by id in the cube structure, is
        /// added to the filters of every other manager; the manager that raised the event is
        /// skipped.
        /// </summary>
        private void Manager_FieldMoved(DataManager source, CubeField field, FieldPosition from, FieldPosition to, int index)
        {
            if (from == FieldPosition.Rows && to == FieldPosition.Columns)
            {
                if (source != Manager)
                {
                    Manager.AddField(FieldPosition.Filters, CubeStructure.Structure.GetField(field.Id));
                }
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    if (source != slaveTab.Manager)
                    {
                        slaveTab.Manager.AddField(FieldPosition.Filters, CubeStructure.Structure.GetField(field.Id));
                    }
                }
            }
        }

        /// <summary>
        /// Raises DataChanged only once all managers have data. The master's request must exist and
        /// be done, and so must every slave's; with the master done but one slave whose request is
        /// null or still running, nothing is raised.
        /// </summary>
        internal void FireDataChanged()
        {
            bool allRequestsDone = Manager.InputDataRequest != null && Manager.InputDataRequest.Done;
            if (allRequestsDone)
            {
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    if (slaveTab.Manager.InputDataRequest == null || !slaveTab.Manager.InputDataRequest.Done)
                    {
                        allRequestsDone = false;
                        break;
                    }
                }
            }
            if (allRequestsDone && DataChanged != null)
            {
                DataChanged(this, null);
            }
        }

        /// <summary>
        /// Only the master manager's DataChanged is wired here, so a slave that finishes later does
        /// not raise the event through this handler.
        /// </summary>
        private void Manager_DataChanged(object source, DataChangedArgs args)
        {
            FireDataChanged();
        }

        public List<TabSlave> SlaveTabs
        {
            get
            {
                return slaveTabs;
            }
        }

        /// <summary>
        /// Lays the buttons out right to left from the tab's right edge. The master "M" button sits
        /// left of the sub-tab buttons, and the merge "+" button sits right of them. Each button is
        /// 19x18. Example with 2 sub-tabs, no close button, MergingTo set: rightOffset = 6 + 38 + 19 = 63.
        /// Master is at Right-82, sub-tabs at Right-63 and Right-44, merge at Right-25, and the
        /// strip ends 6px short of the right edge.
        /// </summary>
        private void refresSlaveBounds()
        {
            visibleText = null;
            int rightOffset = 6 + 19 * slaveTabs.Count;
            if (hasCloseButton)
            {
                rightOffset += closeButton.Width;
            }
            if (MergingTo)
            {
                rightOffset += 19;
            }
            // The master button goes one 19px slot left of the leftmost slave slot.
            masterBounds = new Rectangle(Bounds.Right - rightOffset - 19, Bounds.Top, 19, 18);
            foreach (TabSlave slaveTab in slaveTabs)
            {
                slaveTab.Bounds = new Rectangle(Bounds.Right - rightOffset, Bounds.Top, 19, 18);
                // Moving the offset one slot to the right places the next slave button, and after
                // the loop the offset points at the slot used by the merge button.
                rightOffset -= 19;
            }
            if (MergingTo)
            {
                mergeBounds = new Rectangle(Bounds.Right - rightOffset, Bounds.Top, 19, 18);
            }
        }

        /// <summary>
        /// Sets the parent only when it differs, so a slave created with this tab as parent is not
        /// assigned again. Only the slave's field events are wired, not its DataChanged. The
        /// compound chart flags are forced so that the slave's chart overlays the master's with its
        /// own axis, aligned at zero and on the grid. The method then lays the buttons out again
        /// and refreshes the data of every tab.
        /// </summary>
        public void AddSlaveTab(TabSlave slaveTab)
        {
            slaveTabs.Add(slaveTab);
            if (slaveTab.Parent != this)
            {
                slaveTab.Parent = this;
            }
            slaveTab.Manager.FieldMoved += Manager_FieldMoved;
            slaveTab.Manager.FieldInserted += Manager_FieldInserted;
            slaveTab.Manager.FieldRemoved += Manager_FieldRemoved;
            slaveTab.ChartConfiguration.CompoundStackedOffset = false;
            slaveTab.ChartConfiguration.UseMasterAxis = false;
            slaveTab.ChartConfiguration.CompoundAlignZero = true;
            slaveTab.ChartConfiguration.CompoundAlignGrid = true;
            refresSlaveBounds();
            RefreshData();
        }

        /// <summary>
        /// The new slave gets a session built from a slave clone of the master's data manager with
        /// only the data part cloned, plus clones of the chart, map and general options. Its index
        /// is the current count, which is the position it takes in the list.
        /// </summary>
        public TabSlave AddSlaveTab()
        {
            TabSlave tabSlave = new TabSlave(new Session(Session.DataManager.CloneSlave(filters: false, rows: false, cols: false, datas: true, cloneFalse: true)), chartConfiguration.Clone(), mapConfiguration.Clone(), (GeneralOptions)generalOptions.Clone(), this, slaveTabs.Count);
            AddSlaveTab(tabSlave);
            return tabSlave;
        }

        /// <summary>
        /// Lays the remaining buttons out again, so the gap left by the removed slave closes.
        /// </summary>
        public void RemoveSlaveTab(TabSlave slave)
        {
            slaveTabs.Remove(slave);
            refresSlaveBounds();
        }

        /// <summary>
        /// Does nothing unless the tab is wider than its end caps, the close image and 15px;
        /// otherwise the previous caption stays. The space for the slave buttons is 21px per slave
        /// plus 21px for the master button, so 2 slaves reserve 63px.
        /// </summary>
        private void MeasureText()
        {
            if (Bounds.Width - design.Images.TabLeft.Width - design.Images.TabRight.Width - design.Images.Close.Width - 15 > 0)
            {
                visibleText = Session.Name;
                Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
                int maxTextWidth = Bounds.Width - design.Images.TabRight.Width - design.Images.TabLeft.Width;
                if (hasCloseButton)
                {
                    maxTextWidth -= design.Images.Close.Width;
                }
                if (slaveTabs.Count > 0)
                {
                    maxTextWidth -= slaveTabs.Count * 21 + 21;
                }
                // Each pass removes four characters, trims trailing spaces and adds "...", which
                // is a net loss of at least one character. For example "Sales North" becomes
                // "Sales N...", then "Sales...". Text of four characters or fewer becomes just
                // "...".
                while ((int)graphics.MeasureString(visibleText, design.Font).Width > maxTextWidth)
                {
                    if (visibleText.Length > 4)
                    {
                        visibleText = visibleText.Remove(visibleText.Length - 4);
                        visibleText = visibleText.TrimEnd() + "...";
                        continue;
                    }
                    visibleText = "...";
                    break;
                }
                graphics.Dispose();
            }
        }

        /// <summary>
        /// The 11x11 hit box is the same rectangle that Draw paints the close image into, so only a
        /// click on the drawn icon counts.
        /// </summary>
        internal bool CloseButtonContainsLocation(Point location)
        {
            if (Bounds.Contains(location) && HasCloseButton && Visible && new Rectangle(Bounds.Right - closeButton.Width - 3, Bounds.Top + 3, 11, 11).Contains(location))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only acts inside the bounds and when slaves exist; leaving the tab is handled by
        /// OnMouseLeave. A Selected button keeps its image, and only the other buttons switch
        /// between hover and standard.
        /// </summary>
        public void CheckMouseOver(Point location)
        {
            if (!Visible)
            {
                return;
            }
            if (Bounds.Contains(location) && slaveTabs.Count > 0)
            {
                if (masterBounds.Contains(location))
                {
                    if (TabLayer.ActiveImage != Design.EnumImage.Selected)
                    {
                        TabLayer.ActiveImage = Design.EnumImage.MouseOver;
                    }
                }
                else if (TabLayer.ActiveImage != Design.EnumImage.Selected)
                {
                    TabLayer.ActiveImage = Design.EnumImage.Standard;
                }
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    if (slaveTab.ContainsLocation(location))
                    {
                        if (slaveTab.TabLayer.ActiveImage != Design.EnumImage.Selected)
                        {
                            slaveTab.TabLayer.ActiveImage = Design.EnumImage.MouseOver;
                        }
                    }
                    else if (slaveTab.TabLayer.ActiveImage != Design.EnumImage.Selected)
                    {
                        slaveTab.TabLayer.ActiveImage = Design.EnumImage.Standard;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the pressed image on the button under the pointer and returns that layer, or null
        /// when the point misses every button or the tab is hidden. If slave rectangles overlapped,
        /// the last matching slave would win, because result is overwritten.
        /// </summary>
        public TabBase CheckMouseDown(Point location)
        {
            if (Bounds.Contains(location) && slaveTabs.Count > 0 && Visible)
            {
                TabBase result = null;
                if (masterBounds.Contains(location))
                {
                    if (TabLayer.ActiveImage != Design.EnumImage.Selected)
                    {
                        TabLayer.ActiveImage = Design.EnumImage.MouseDown;
                    }
                    result = this;
                }
                else if (TabLayer.ActiveImage != Design.EnumImage.Selected)
                {
                    TabLayer.ActiveImage = Design.EnumImage.Standard;
                }
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    if (slaveTab.ContainsLocation(location))
                    {
                        if (slaveTab.TabLayer.ActiveImage != Design.EnumImage.Selected)
                        {
                            slaveTab.TabLayer.ActiveImage = Design.EnumImage.MouseDown;
                        }
                        result = slaveTab;
                    }
                    else if (slaveTab.TabLayer.ActiveImage != Design.EnumImage.Selected)
                    {
                        slaveTab.TabLayer.ActiveImage = Design.EnumImage.Standard;
                    }
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Unlike hover and press, the release overrides Selected: the button under the pointer
        /// becomes Selected and every other button goes back to Standard. A release inside the tab
        /// but over no button therefore clears the selection and returns null.
        /// </summary>
        public TabBase CheckMouseUp(Point location)
        {
            if (Bounds.Contains(location) && slaveTabs.Count > 0)
            {
                TabBase result = null;
                if (masterBounds.Contains(location))
                {
                    TabLayer.ActiveImage = Design.EnumImage.Selected;
                    result = this;
                }
                else
                {
                    TabLayer.ActiveImage = Design.EnumImage.Standard;
                }
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    if (slaveTab.ContainsLocation(location))
                    {
                        slaveTab.TabLayer.ActiveImage = Design.EnumImage.Selected;
                        result = slaveTab;
                    }
                    else
                    {
                        slaveTab.TabLayer.ActiveImage = Design.EnumImage.Standard;
                    }
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Removes hover and pressed images from all layer buttons, but keeps the one that is
        /// Selected.
        /// </summary>
        public void OnMouseLeave()
        {
            if (TabLayer.ActiveImage != Design.EnumImage.Selected)
            {
                TabLayer.ActiveImage = Design.EnumImage.Standard;
            }
            foreach (TabSlave slaveTab in slaveTabs)
            {
                if (slaveTab.TabLayer.ActiveImage != Design.EnumImage.Selected)
                {
                    slaveTab.TabLayer.ActiveImage = Design.EnumImage.Standard;
                }
            }
        }

        /// <summary>
        /// Checks the master first and then the slaves in list order, returning the first layer
        /// whose button is Selected, or null if there is none.
        /// </summary>
        public TabBase GetLastSelected()
        {
            if (TabLayer.ActiveImage == Design.EnumImage.Selected)
            {
                return this;
            }
            foreach (TabSlave slaveTab in slaveTabs)
            {
                if (slaveTab.TabLayer.ActiveImage == Design.EnumImage.Selected)
                {
                    return slaveTab;
                }
            }
            return null;
        }

        /// <summary>
        /// Pure hit test with no change to any image; the master button is checked before the
        /// slaves.
        /// </summary>
        internal TabBase SlaveTabButtonContainsLocation(Point location)
        {
            if (Bounds.Contains(location) && slaveTabs.Count > 0 && Visible)
            {
                if (masterBounds.Contains(location))
                {
                    return this;
                }
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    if (slaveTab.ContainsLocation(location))
                    {
                        return slaveTab;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each manager is unsuspended for its own refresh and then set back to its previous flag,
        /// so a suspended manager still reloads here but stays suspended afterwards. The master
        /// refreshes first, then the slaves in order.
        /// </summary>
        public override void RefreshData()
        {
            bool suspended = Manager.Suspended;
            Manager.Suspended = false;
            Manager.RefreshData();
            Manager.Suspended = suspended;
            foreach (TabSlave slaveTab in SlaveTabs)
            {
                bool slaveSuspended = slaveTab.Manager.Suspended;
                slaveTab.Manager.Suspended = false;
                slaveTab.Manager.RefreshData();
                slaveTab.Manager.Suspended = slaveSuspended;
            }
        }

        /// <summary>
        /// Called after the slave list has been reordered, so the buttons follow the new order
        /// before listeners are told.
        /// </summary>
        public void SlaveTabsOrderChanged()
        {
            refresSlaveBounds();
            if (TabOrderChanged != null)
            {
                TabOrderChanged(this, null);
            }
        }

        public void Draw(Graphics g)
        {
            if (!Visible)
            {
                return;
            }
            // The caption is measured lazily, here or on a rename, because refresSlaveBounds only
            // clears it.
            if (visibleText == null)
            {
                MeasureText();
            }
            // The middle image is tiled across the span between the two end caps, so the tab can
            // be any width without stretching.
            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetWrapMode(WrapMode.Tile);
            Rectangle destRect = new Rectangle(Bounds.Left + tabLeft.Image.Width, Bounds.Top, Bounds.Width - tabLeft.Image.Width - tabRight.Image.Width, tabMiddle.Image.Height);
            g.DrawImage(tabMiddle.Image, destRect, 0, 0, tabMiddle.Image.Width, tabMiddle.Image.Height, GraphicsUnit.Pixel, imageAttributes);
            g.DrawImage(tabLeft.Image, Bounds.Left, Bounds.Top, tabLeft.Image.Width, tabLeft.Image.Height);
            g.DrawImage(tabRight.Image, Bounds.Right - tabRight.Image.Width, Bounds.Top, tabRight.Image.Width, tabRight.Image.Height);
            g.DrawString(visibleText, design.Font, design.ActiveBrush, Bounds.Left + design.Images.TabLeft.Width, Bounds.Top + 2);
            if (HasCloseButton)
            {
                g.DrawImage(closeButton.Image, Bounds.Right - closeButton.Width - 3, Bounds.Top + 3, 11, 11);
            }
            if (slaveTabs.Count > 0)
            {
                // The separator goes one pixel left of the master button, dividing the caption
                // from the layer buttons.
                g.DrawImage(layerSeperator, new Rectangle(masterBounds.X - 1, Bounds.Top, layerSeperator.Width, layerSeperator.Height));
                g.DrawImage(TabLayer.Image, masterBounds);
                StringFormat stringFormat = new StringFormat();
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                SolidBrush brush;
                // A Selected master button draws its "M" with a fixed RGB brush, and other states
                // use the design's brush; the merge "+" follows the same rule.
                if (TabLayer.ActiveImage == Design.EnumImage.Selected)
                {
                    brush = new SolidBrush(Color.FromArgb(246, 136, 4));
                }
                else
                {
                    brush = (SolidBrush)design.ActiveBrush;
                }
                g.DrawString("M", design.Font, brush, masterBounds, stringFormat);
                // Each slave draws its own button at the rectangle that refresSlaveBounds gave it.
                foreach (TabSlave slaveTab in slaveTabs)
                {
                    slaveTab.Draw(g);
                }
            }
            if (MergingTo)
            {
                StringFormat mergeFormat = new StringFormat();
                mergeFormat.Alignment = StringAlignment.Center;
                mergeFormat.LineAlignment = StringAlignment.Center;
                SolidBrush mergeBrush;
                if (mergeImage.ActiveImage == Design.EnumImage.Selected)
                {
                    mergeBrush = new SolidBrush(Color.FromArgb(246, 136, 4));
                }
                else
                {
                    mergeBrush = (SolidBrush)design.ActiveBrush;
                }
                g.DrawImage(mergeImage.Image, mergeBounds);
                g.DrawString("+", design.Font, mergeBrush, mergeBounds, mergeFormat);
            }
        }

        /// <summary>
        /// A renamed session needs its caption truncated again to the same width.
        /// </summary>
        private void session_SessionNameUpdated(Session source)
        {
            MeasureText();
        }
    }
}
