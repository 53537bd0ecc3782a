/*
 * Builds a WinForms panel that stacks a quick-find filter box at the top, a field list view in the
 * middle and a category list along the bottom. It picks the measure or split category list from
 * the field type given to the constructor. Filter and selection events from quick find go straight
 * to the list view, while key and select-next events pass through this panel first. The list
 * view's hot key sends focus back to the filter, and any size change of a child re-runs this
 * panel's layout. It also defines a category that stores a measure-field category value and takes
 * its name from Session.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements
{
    #region General

    internal class FieldListViewPanel : Panel
    {
        #region Variables

        private QuickFind quickFind;
        private FieldListView listView;
        private CategoryList categoryList;
        private FieldType fieldType;

        #endregion

        #region Events

        /// <summary>
        /// Raised when quick find asks to select the next match; see quickFind_FilterSelectNext for
        /// the index it carries.
        /// </summary>
        internal event FilterSelectNextHandle FilterSelectNext;

        #endregion

        #region Constructors

        ////////////////////////////////////////////////////////////////////
        // Constructor
        ////////////////////////////////////////////////////////////////////
        internal FieldListViewPanel(FieldType fieldType)
        {
            BackColor = GeneralDesign.Instance.PanelBackColor;

            this.fieldType = fieldType;

            quickFind = new QuickFind();

            listView = new FieldListView();
            // The list view's focus hot key returns keyboard focus to the quick-find box, so the
            // user can move between the two without the mouse.
            listView.FocusQuickFind += new FocusQuickFindHandler(listView_FocusQuickFind);

            // Only MeasureField gets the measure category list; every other field type, including
            // any added later, falls through to the split list.
            if (fieldType == FieldType.MeasureField)
            {
                categoryList = new MeasureFieldCategoryList();
            }
            else
            {
                categoryList =
                    new SplitFieldCategoryList();
            }

            quickFind.SizeChanged += new EventHandler(quickFind_SizeChanged);
            // Filter text changes and selection requests are wired directly to the list view, so
            // this panel never handles them itself.
            quickFind.FilterChanged += new FilterChangedHandler(listView.OnFilterChanged);
            quickFind.FilterSelection += new FilterSelectionHandler(listView.OnFilterSelection);
            quickFind.KeyIsDown += new KeyChangedHandler(quickFind_KeyIsDown);
            quickFind.FilterSelectNext += new FilterSelectNextHandle(quickFind_FilterSelectNext);

            // A change in the category list's height must move the list view's bottom edge, so it
            // triggers a full relayout here.
            categoryList.SizeChanged += new EventHandler(categoryList_SizeChanged);

            // Child positions come from OnSizeChanged rather than docking, so the add order only
            // sets z-order.
            SuspendLayout();

            Controls.Add(listView);
            Controls.Add(quickFind);
            Controls.Add(categoryList);

            ResumeLayout();
        }

        #endregion

        #region Methods

        private void quickFind_FilterSelectNext(int index)
        {
            if (FilterSelectNext != null)
            {
                // Raises the panel's event with 0 rather than the index quick find passed in, and
                // does nothing when no handler is attached.
                FilterSelectNext(0);
            }
        }

        private void quickFind_KeyIsDown(KeyEventArgs args)
        {
            // Pass alt and down arrow commands to the list view
            if (args.Alt || args.KeyCode == Keys.Down)
            {
                // Alt combinations and the Down arrow move control into the list; all other keys
                // stay with the filter text box.
                listView.KeyIsDown(args);
            }
        }

        ////////////////////////////////////////////////////////////////////
        // Focus Quick Find
        ////////////////////////////////////////////////////////////////////
        internal void SetFilterFocus()
        {
            quickFind.FilterFocus();
        }

        ////////////////////////////////////////////////////////////////////
        // Listview Focus Hot Key
        ////////////////////////////////////////////////////////////////////
        private void listView_FocusQuickFind()
        {
            quickFind.FilterFocus();
        }

        ////////////////////////////////////////////////////////////////////
        // OnSizeChanged
        ////////////////////////////////////////////////////////////////////
        private void quickFind_SizeChanged(object sender, EventArgs e)
        {
            // Calls this panel's own OnSizeChanged so the list view is resized to the quick-find
            // box's new height.
            OnSizeChanged(e);
        }

        ////////////////////////////////////////////////////////////////////
        // OnSizeChanged
        ////////////////////////////////////////////////////////////////////
        private void categoryList_SizeChanged(object sender, EventArgs e)
        {
            // Recomputes layout so the category list stays pinned to the bottom edge at its new
            // height.
            OnSizeChanged(e);
        }

        ////////////////////////////////////////////////////////////////////
        // OnMouseDoubleClick
        ////////////////////////////////////////////////////////////////////
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        ////////////////////////////////////////////////////////////////////
        // item_ItemRequestInvalidation
        ////////////////////////////////////////////////////////////////////
        private void item_ItemRequestInvalidation(ToolPanelItem item)
        {
            // Any item's request repaints the whole panel, not only that item's area.
            Invalidate();
        }

        ////////////////////////////////////////////////////////////////////
        // AddListViewItem
        ////////////////////////////////////////////////////////////////////
        internal void AddListViewItem(ToolPanelItem item)
        {
            listView.AddItem(item);

            // Each call adds another handler, so an item added twice calls Invalidate twice per
            // request.
            item.ItemRequestInvalidation += new ItemRequestInvalidationHandler(item_ItemRequestInvalidation);
        }

        ////////////////////////////////////////////////////////////////////
        // ClearListView
        ////////////////////////////////////////////////////////////////////
        internal void ClearListView()
        {
            listView.Clear();
        }

        ////////////////////////////////////////////////////////////////////
        // UpdateListView
        ////////////////////////////////////////////////////////////////////
        internal void UpdateListView()
        {
            // After refreshing the list, only the measure category list is repainted, because its
            // category descriptions depend on the list contents.
            listView.UpdatePanel();

            // Measures panel has special category descriptions
            if (categoryList is MeasureFieldCategoryList)
            {
                var measureFieldCategoryList = (MeasureFieldCategoryList)categoryList;
                categoryList.Invalidate();
            }
        }

        ////////////////////////////////////////////////////////////////////
        // OnSizeChanged
        ////////////////////////////////////////////////////////////////////
        protected override void OnSizeChanged(EventArgs e)
        {
            // Example: a 200x300 panel with a 24-high quick find and a 40-high category list puts
            // the category list at y 260 and gives the list view (0, 24, 200, 236).
            quickFind.Width = Width;

            categoryList.Location = new Point(0, Height - categoryList.Height);
            categoryList.Size = new Size(Width, categoryList.Height);

            listView.SetBounds(0,
                               quickFind.Height,
                               Width,
                               Height - quickFind.Height - categoryList.Height);
        }

        #endregion
    }

    #endregion

    internal class MeasureFieldCategory : Category
    {
        #region Variables

        /// <summary>
        /// Set once in the constructor and exposed read-only through Type.
        /// </summary>
        private MeasureFieldCategories type;

        #endregion

        #region Properties

        ////////////////////////////////////////////////////////////////////
        // Type
        ////////////////////////////////////////////////////////////////////
        internal MeasureFieldCategories Type
        {
            get
            {
                return type;
            }
        }

        #endregion

        #region Constructors

        ////////////////////////////////////////////////////////////////////
        // Constructor
        ////////////////////////////////////////////////////////////////////
        internal MeasureFieldCategory(MeasureFieldCategories type)
        {
            this.type = type;
            // Fills the name field inherited from Category, so the displayed text always comes
            // from Session for the given type.
            name = Session.GetMeasureFieldCategoryName(type);
        }

        #endregion
    }

}
