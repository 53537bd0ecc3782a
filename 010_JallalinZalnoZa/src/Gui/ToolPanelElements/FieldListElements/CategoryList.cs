/*
 * Abstract panel that stacks Category objects top to bottom, paints them through an off-screen
 * bitmap and scrolls them with a custom vertical scroll bar once their height passes MaxHeigth.
 * Derived classes fill the categories in updateCategoryList, which runs when the active tab
 * changes, when the AutoHideDataValues setting changes and when a MapChartTypeChanged message
 * arrives. Mouse moves and presses hit-test the categories to keep a hovered item (activeItem,
 * which also opens a QuickInfo tooltip) and a selected item. Drag handlers in derived classes use
 * getDragAndDropLocation to set dragAndDropCategory and dragAndDropIndex, which paintCategories
 * passes to the target category. setCategoryLocations places the categories using the scroll
 * offset and resizes the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;
using Session = Jallalin.ZalnoZa.Controls.TabElements.Session;
using C = Jallalin.ZalnoZa.Gui.ScrollBar;
using Jallalin.ZalnoZa.Gui.ScrollBar;
using Jallalin.ZalnoZa.Gui.Help;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Properties;
using System.ComponentModel;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using GalaSoft.MvvmLight.Messaging;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    abstract class CategoryList : Panel
    {
       
        /// <summary>
        /// List order is drawing order: setCategoryLocations stacks the entries top to bottom in
        /// this order.
        /// </summary>
        protected List<Category> categories = new List<Category>();

        /// <summary>
        /// Bitmap the size of the control. OnSizeChanged disposes it and OnPaint creates it again
        /// at the new size.
        /// </summary>
        private Image buffer;
        private VerticalScrollBar scrollBar = new VerticalScrollBar();

        /// <summary>
        /// Item last pressed. It stays selected until a press lands on another item; a press on
        /// empty space keeps it.
        /// </summary>
        protected ActiveFieldButton selectedItem;
        private QuickInfo quickInfo;
        /// <summary>
        /// Backing field of activeItem. Assign through the property so the tooltip is closed and
        /// reopened.
        /// </summary>
        private ActiveFieldButton behindActiveItem;

        // ----------------------------------------------------------------------------------
        // DRAGnDROP----------------------------------------------------------------

        protected Session currentSession;
        /// <summary>
        /// Drop target set by getDragAndDropLocation. Only this category is painted with an
        /// insertion index.
        /// </summary>
        protected Category dragAndDropCategory;
        protected bool dragAndDrop;
        protected bool draggedOut;
        /// <summary>
        /// Insertion index inside dragAndDropCategory; -1 is also the value paintCategories passes
        /// to every other category.
        /// </summary>
        protected int dragAndDropIndex = -1;
        //------------------------------------------------------------------------

        public int MaxHeigth { get; set; } = -1;

        /// <summary>
        /// Calls updateCategoryList through TabPanel_ActiveTabChanged. A derived override therefore
        /// runs before the derived constructor body, so it must not rely on state that body sets.
        /// </summary>
        internal CategoryList()
        {
            BackColor = System.Drawing.Color.FromArgb(230, 230, 230);

            // event handling
            MouseDown += onMouseDown;
            MouseUp += onMouseUp;
            MouseMove += onMouseMove;
            MouseLeave += onMouseLeave;
            SuspendLayout();
            scrollBar.Value = 0;
            scrollBar.Minimum = 0;
            scrollBar.SmallChange = 1;
            Controls.Add(scrollBar);
            ResumeLayout();
            scrollBar.OnScrollBarChanged += verticalScrollBar_OnScrollBarChanged;


            //DRAGnDROP--------------------------------------------------------------
            AllowDrop = true;
            DragEnter += CategoryList_DragEnter;
            DragLeave += CategoryList_DragLeave;
            DragOver += CategoryList_DragOver;
            DragDrop += CategoryList_DragDrop;
            QueryContinueDrag += CategoryList_QueryContinueDrag;
            // -------------------------------------------------------

            MouseWheel += onMouseWheel;

            TabPanel.MainInstance.ActiveTabChanged += TabPanel_ActiveTabChanged;
            // Calls the handler for the tab that is already active, so the list is filled right
            // after construction and not only on the first tab switch.
            TabPanel_ActiveTabChanged(TabPanel.MainInstance.ActiveTab);

            Properties.General.Default.PropertyChanged += Default_PropertyChanged;

            // Registered with this instance as recipient. Any MapChartTypeChanged message rebuilds
            // the list for the current session.
            Messenger.Default.Register<MapChartTypeChanged>(this, (message) =>
            {
                ProcessMeaChertTypeChangedMessage();
            });
        }

        private void ProcessMeaChertTypeChangedMessage()
        {
            updateCategoryList(currentSession);
        }

        /// <summary>
        /// Only AutoHideDataValues changes which items exist, so only it rebuilds the categories.
        /// Every other General setting only repaints.
        /// </summary>
        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(General.AutoHideDataValues) )
            {
                updateCategoryList(currentSession);

            }
            else
            {
                Invalidate(); 
            }
            
        }

        /// <summary>
        /// Does nothing while the item under the mouse stays the same. On a change it clears the
        /// old hover flag, sets the new one, invalidates just those two rectangles and then calls
        /// activeItemUpdated.
        /// </summary>
        private void updateActiveItem(int x, int y)
        {
            ActiveFieldButton FieldUnderMouse = getItemAt(x, y);
            if (FieldUnderMouse != activeItem)
            {
                if (activeItem != null)
                {
                    activeItem.Active = false;
                    Invalidate(activeItem.Rectangle);
                }
                if (FieldUnderMouse != null)
                {
                    FieldUnderMouse.Active = true;
                    Invalidate(FieldUnderMouse.Rectangle);
                }
                activeItem = FieldUnderMouse;
                activeItemUpdated();
            }
        }

        /// <summary>
        /// whenever the user choose another item this function gets called
        /// </summary>
        protected virtual void activeItemUpdated()
        {
        }

        /// <summary>
        /// Handlers are detached before the list is cleared, so removed categories can no longer
        /// trigger a relayout or repaint of this control.
        /// </summary>
        protected void clearCategories()
        {
            for (int i = 0; i < categories.Count; i++)
            {
                categories[i].SizeChanged -= category_SizeChanged;
                categories[i].Redraw -= category_Redraw;
            }
            categories.Clear();
        }

        /// <summary>
        /// Returns null for y outside the control. The first category whose range (Y, Y+Height]
        /// holds y answers, even with null for a point on its header. Example: a category at Y=0
        /// with Height 40 matches y=1..40 but not y=0.
        /// </summary>
        private ActiveFieldButton getItemAt(int x, int y)
        {
            if (y < 0 || y >= Height) return null;

            for (int i = 0; i < categories.Count; i++)
            {
                if (y > categories[i].Y && y <= (categories[i].Y + categories[i].Height))
                {
                    ActiveFieldButton item;
                    item = categories[i].GetItemAt(x, y);

                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Unscrolled content height, used for the scroll and size decisions.
        /// </summary>
        public int TotalCategoriesHeight => categories.Sum(x => x.Height);

        /// <summary>
        /// Finds the insertion point for a drop at a client-space mouse position. Both halves use
        /// integer division, giving 8 px for a header and 9 px for an item. Above the midline of
        /// header i (i&gt;0), the drop goes to the end of category i-1. Otherwise it goes before
        /// the first item of category i whose midline is below the mouse. Failing that, the search
        /// moves to the next category, and the last category takes an append. Example:
        /// categories[1].Y=100 and mouse Y=105 gives the end of categories[0]. Returns false only
        /// when there are no categories.
        /// </summary>
        protected bool getDragAndDropLocation(Point mouseCoordinates)
        {
            const int ItemHeight = 18;
            const int CategoryHeight = 17;

            for (int i = 0; i < categories.Count; i++)
            { //need to calculate the relative y position of mouse

                if (i > 0 && mouseCoordinates.Y < categories[i].Y + Math.Floor((decimal)(CategoryHeight / 2)))
                { //mouse is in the upper header part of the category
                    dragAndDropCategory = categories[i - 1];
                    dragAndDropIndex = categories[i - 1].Count;
                    return true;
                }
                else
                {
                    for (int j = 0; j < categories[i].Count; j++)
                    {
                        if (mouseCoordinates.Y < categories[i][j].Y + Math.Floor((decimal)(ItemHeight / 2)))
                        { //mouse is in the upper half of the item
                            dragAndDropCategory = categories[i];
                            dragAndDropIndex = j;
                            return true;
                        }
                    }

                }

                if (i == categories.Count - 1)
                {//last category, last item
                    dragAndDropCategory = categories[i];
                    dragAndDropIndex = categories[i].Count;
                    return true;
                }
            }

            return false;
        }

        protected abstract void addSessionListeners(Session session);

        protected abstract void removeSessionListeners(Session session);

        /// <summary>
        /// tab.Session may be null. Listeners are then skipped, but updateCategoryList is still
        /// called with null, so overrides must handle a null session.
        /// </summary>
        private void TabPanel_ActiveTabChanged(TabBase tab)
        {

            if (currentSession != null) removeSessionListeners(currentSession);

            currentSession = tab.Session;

            if (currentSession != null)
            { //can not add listeners for the default tab
                addSessionListeners(currentSession);
            }
            updateCategoryList(currentSession);
        }



        protected virtual void onMouseUp(object sender, MouseEventArgs e)
        {
            updateActiveItem(e.X, e.Y);
        }


        /// <summary>
        /// Works on activeItem, so the hover state is refreshed first. A press on empty space
        /// leaves the current selection alone.
        /// </summary>
        protected virtual void onMouseDown(object sender, MouseEventArgs e)
        {
            updateActiveItem(e.X, e.Y);
            if (activeItem == null) return;
            if (selectedItem != null)
            {
                selectedItem.Selected = false;
                Invalidate(selectedItem.Rectangle);
            }
            selectedItem = activeItem;
            selectedItem.Selected = true;
            Invalidate(selectedItem.Rectangle);
        }

        /// <summary>
        /// Clears the hover without calling activeItemUpdated. The activeItem setter also closes
        /// any open tooltip.
        /// </summary>
        private void onMouseLeave(object sender, EventArgs e)
        {
            if (activeItem != null)
            {
                activeItem.Active = false;
                Invalidate(activeItem.Rectangle);
                activeItem = null;
            }
        }

        protected virtual void onMouseMove(object sender, MouseEventArgs e)
        {
           
            updateActiveItem(e.X, e.Y);

        }

        /// <summary>
        /// Determines where the mouse is currently pointing at. The current item gets rendered with a transparent frame.
        /// </summary>
        protected ActiveFieldButton activeItem
        {
            get { return behindActiveItem; }
            // Every assignment closes the current tooltip, even when the item stays the same. A
            // new one opens only for an item whose field has a non-zero Id while ShowTooltip is
            // enabled.
            set
            {
                behindActiveItem = value;

                if (quickInfo != null)
                    quickInfo.CloseQuickHelp();

                if (behindActiveItem != null && behindActiveItem.Field != null && behindActiveItem.Field.Id != 0 && General.Default.ShowTooltip)
                {

                    // The tooltip's field type depends on the runtime subclass:
                    // MeasureFieldCategoryList gets MeasureField, every other subclass gets
                    // SplitField.
                    if ((this as MeasureFieldCategoryList)!= null) 
                    {
                        quickInfo = new QuickInfo(behindActiveItem.Field, this, FieldType.MeasureField);
                    }
                    else
                    {
                        quickInfo = new QuickInfo(behindActiveItem.Field, this, FieldType.SplitField);
                    }
                    // Anchors the tooltip 3 px left of and 10 px below the item's top-left corner,
                    // converted to screen coordinates.
                    quickInfo.PointAt = this.PointToScreen(new Point(activeItem.X - 3, activeItem.Y + 10));
                }
            }
        }

        //---------------------------------------------------------------
        //category handling
        //---------------------------------------------------------------

        protected void category_SizeChanged(Category source, ChangedDimension dimension)
        {
            // Width changes are ignored: this control sets category widths itself in OnSizeChanged
            // and setCategoryLocations.
            if (dimension == ChangedDimension.Height)
            {
                setCategoryLocations();
            }
        }

        protected void category_Redraw(object sender, EventArgs e)
        {
            Invalidate();
        }


        //---------------------------------------------------------------
        //painting
        //---------------------------------------------------------------

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draws the last buffer as the background instead of clearing, so the area does not
            // flash before OnPaint repaints it.
            if (buffer != null) e.Graphics.DrawImageUnscaled(buffer, 0, 0);
            else e.Graphics.Clear(BackColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (buffer == null)
                {
                    // At zero size no bitmap can be made, so painting is skipped until the control
                    // has an area.
                    if (Width <= 0 || Height <= 0) return;
                    buffer = new Bitmap(Width, Height);
                }

                //paint cache and display it				
                Graphics g = Graphics.FromImage(buffer);
                g.Clear(BackColor);
                paintCategories(g);
                g.Dispose();
                e.Graphics.DrawImageUnscaled(buffer, 0, 0);
                // The resize below fires OnSizeChanged whenever it changes the size, which
                // disposes the buffer, so the next paint allocates one at the new size.
                MeasureScrollBar();
                // After each paint the control is resized to its content height, capped at
                // MaxHeigth. A cap of -1 means the height is not capped.
                Size = (MaxHeigth != -1 && TotalCategoriesHeight > MaxHeigth) ? new Size(this.Width, MaxHeigth) : new Size(this.Width, TotalCategoriesHeight);
            }
            catch (Exception error)
            {
                // Reports the exception and asks for another paint, so a paint that fails because
                // data is changing is retried.
                ErrorCatcher.FeedBackException(error, null, false);
                Invalidate(); // some objects are being changed --> this will reinit the tab and work again                
            }
        }

        private void paintCategories(Graphics g)
        {
            for (int i = 0; i < categories.Count; i++)
            {
                if (categories[i] == dragAndDropCategory)
                {
                    categories[i].Paint(g, dragAndDropIndex);
                }
                else
                {
                    categories[i].Paint(g, -1);

                }
            }
        }

        /// <summary>
        /// Keeps every category as wide as the control and drops the buffer, which now has the
        /// wrong size.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            for (int i = 0; i < categories.Count; i++)
            {
                categories[i].Width = Width;
            }
            //buffer size adjustment
            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }
            MeasureScrollBar();

            base.OnSizeChanged(e);
        }

        //---------------------------------------------------------------


        //positions the categories and items within them
        protected void setCategoryLocations()
        {
            // Category size events can call this on a non-UI thread. It then runs itself again on
            // the UI thread through Invoke and returns.
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    setCategoryLocations();
                });
                return;
            }

            // Scroll values count rows of 18 px. Example: Value 3 starts the first category at
            // y=-54.
            int y = 0 - scrollBar.Value * 18;
            int x = 0;

            for (int i = 0; i < categories.Count; i++)
            {
                categories[i].X = x;
                categories[i].Y = y;
                categories[i].Width = Width;
                categories[i].SetItemLocation();

                y += categories[i].Height;
            }

            MeasureScrollBar();

            // Height is only set when it is not already at the cap. Example with MaxHeigth 200:
            // content ending at y=250 gives 200, and y=120 gives 121.
            if (Height != MaxHeigth)
            {
                if (MaxHeigth != -1 && y + 1 > MaxHeigth) { Height = MaxHeigth; }
                else { Height = y + 1; };
            }

            Invalidate();
            // Update after Invalidate repaints right away instead of waiting for the message
            // queue.
            Update();
        }

        private void onMouseWheel(object sender, MouseEventArgs e)
        {
            if (scrollBar != null)
            {
                scrollBar.OnMouseWheel(this, e);
            }
        }

        /// <summary>
        /// The scroll bar is shown only when the control is at its cap and the content is taller.
        /// The range counts one row per header and per item, plus one more for each empty category:
        /// categories with 3 and 0 items give 2+3+1=6. The page size is the number of whole item
        /// rows that fit, e.g. 200/18 gives 11, and is never below SmallChange. If no category
        /// reports an item height other than -1, the division yields null and the ?? makes the page
        /// size 18.
        /// </summary>
        private void MeasureScrollBar()
        {
            scrollBar.Location = new Point(Width - scrollBar.Width, 0);
            if ((Height == MaxHeigth) && (TotalCategoriesHeight > MaxHeigth))
            {
                int? itemheight = categories.FirstOrDefault(x => x.ItemHeight != -1)?.ItemHeight;
                int maximum = categories.Count + categories.Where(x => x.ItemCount > 0).Sum(x => x.ItemCount) + categories.Count(x => x.ItemCount == 0);
                
                int maxRows = (int)Math.Floor((double)Height / itemheight ?? 18d);
                scrollBar.LargeChange = (maxRows > scrollBar.SmallChange) ? maxRows : scrollBar.SmallChange;
                scrollBar.Visible = true;
                scrollBar.Maximum = maximum;
                if (scrollBar.Value > scrollBar.Maximum) scrollBar.Value = scrollBar.Maximum;
            }
            else if (TotalCategoriesHeight < MaxHeigth)
            {
                scrollBar.Visible = false;
                scrollBar.Value = scrollBar.Minimum;
            }

            scrollBar.Height = Height;
        }


        /// <summary>
        /// Any scroll change moves all categories to the new offset.
        /// </summary>
        private void verticalScrollBar_OnScrollBarChanged(ScrollBar.ScrollBar _scrollBar)
        {
            setCategoryLocations();
            Invalidate();
            Update();
        }

        //--------------------------------------------------------------
        //Drag and Drop
        //--------------------------------------------------------------
        protected abstract void CategoryList_DragDrop(object sender, DragEventArgs e);

        protected abstract void CategoryList_DragOver(object sender, DragEventArgs e);

        protected abstract void CategoryList_DragLeave(object sender, EventArgs e);

        protected abstract void CategoryList_DragEnter(object sender, DragEventArgs e);

        /// <summary>
        /// Rebuilds the categories for the given session, which is null for a tab without one.
        /// </summary>
        protected abstract void updateCategoryList(Session session);

        protected abstract void CategoryList_QueryContinueDrag(object sender, QueryContinueDragEventArgs e);
    }
}
