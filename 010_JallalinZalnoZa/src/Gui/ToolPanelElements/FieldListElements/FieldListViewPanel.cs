/*
 * Stacks a QuickFind filter box at the top, a FieldListView below it and a CategoryList held to
 * the bottom edge. The CategoryList is a MeasureFieldCategoryList or a SplitFieldCategoryList,
 * depending on the field type. Filter and key events from QuickFind go to the list view, and the
 * list view can move focus back to the filter. Size changes of the panel, the filter box or the
 * category list all rerun OnSizeChanged. That method caps the category list at a share of the
 * panel height and gives the list view the height left between the other two.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.ScrollBar;
using Jallalin.ZalnoZa.Controls.TabElements;
using Session = Jallalin.ZalnoZa.Controls.TabElements.Session;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{

    class FieldListViewPanel : Panel
    {
        internal event FilterSelectNextHandle FilterSelectNext;

        private QuickFind quickFind;
        private FieldListView listView;
        private CategoryList categoryList;
        private FieldType fieldType;
        
        /// <summary>
        /// Share of this panel's height that the category list may use. The rest stays with the
        /// list view.
        /// </summary>
        private const double MAX_HEIGTH_MEASUREFIELDS_CATEGORIES = 0.5; // maximun heigth of the list of measure fields categories (prevent it from hiding the structures panel)
        private const double MAX_HEIGTH_SPLITFIELDS_CATEGORIES = 0.8; // maximun heigth of the list of split fields categories (prevent it from hiding the structures panel)


        internal FieldListViewPanel(FieldType fieldType)
        {
            BackColor = GeneralDesign.Instance.PanelBackColor;
            this.fieldType = fieldType;

            quickFind = new QuickFind();
            listView = new FieldListView(fieldType);
            listView.FocusQuickFind += listView_FocusQuickFind;

            // At this point Height is still the panel's initial height, so this cap is only
            // temporary until OnSizeChanged sets MaxHeigth from the real size.
            if (fieldType == FieldType.MeasureField)
                categoryList = new MeasureFieldCategoryList((int)( this.Height * MAX_HEIGTH_MEASUREFIELDS_CATEGORIES));
            else
                categoryList = new SplitFieldCategoryList((int)(this.Height * MAX_HEIGTH_SPLITFIELDS_CATEGORIES));


            quickFind.SizeChanged += quickFind_SizeChanged;
            quickFind.FilterChanged += listView.OnFilterChanged;
            quickFind.FilterSelection += listView.OnFilterSelection;
            quickFind.KeyIsDown += quickFind_KeyIsDown;
            quickFind.FilterSelectNext += quickFind_FilterSelectNext;

            categoryList.SizeChanged += categoryList_SizeChanged;


            SuspendLayout();
            Controls.Add(listView);
            Controls.Add(quickFind);
            Controls.Add(categoryList);
            ResumeLayout();
        }

        /// <summary>
        /// The index from QuickFind is not passed on: subscribers always receive 0.
        /// </summary>
        void quickFind_FilterSelectNext(int index)
        {
            if (FilterSelectNext != null)
            {
                FilterSelectNext(0);
            }
        }



        /// <summary>
        /// Only keys with Alt held or the Down arrow go to the list view. Other keys are not
        /// handled here.
        /// </summary>
        void quickFind_KeyIsDown(KeyEventArgs args)
        {
            if (args.Alt || args.KeyCode == Keys.Down)
            {
                listView.KeyIsDown(args);
                return;
            }

        }

        internal void SetFilterFocus()
        {
            quickFind.FilterFocus();

        }

        void listView_FocusQuickFind()
        {
            quickFind.FilterFocus();
        }

        /// <summary>
        /// A taller or shorter filter box moves the list view, so the whole layout is redone.
        /// </summary>
        void quickFind_SizeChanged(object sender, EventArgs e)
        {
            OnSizeChanged(e);
        }

        /// <summary>
        /// The category list resizes itself to its content when painting, so the list view above it
        /// has to be fitted again.
        /// </summary>
        void categoryList_SizeChanged(object sender, EventArgs e)
        {
            OnSizeChanged(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        void item_ItemRequestInvalidation(ToolPanelItem item)
        {
            Invalidate();
        }

        /// <summary>
        /// An item that asks to be repainted causes the whole panel to be invalidated.
        /// </summary>
        internal void AddListViewItem(ToolPanelItem item)
        {
            listView.AddItem(item);
            item.ItemRequestInvalidation += item_ItemRequestInvalidation;
        }

        internal void ClearListView()
        {
            listView.Clear();
        }

        internal void UpdateListView()
        {
            listView.UpdatePanel();

            //this refreshes the font in the Measure Fields Category List when the tab in mouseover
            if (categoryList is MeasureFieldCategoryList)
            {
                MeasureFieldCategoryList measureFieldCategoryList = (MeasureFieldCategoryList)categoryList;
                categoryList.Invalidate(); 
            }
        }

        /// <summary>
        /// Example for a measure panel 400 high: the cap is 200. A category list 150 high is placed
        /// at y=250, and with a 25 px filter box the list view gets y=25 and height 225. Setting
        /// the category list's size can fire its SizeChanged and run this method again; the calls
        /// stop once the size no longer changes.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            quickFind.Width = Width;

            int heigth = (categoryList is MeasureFieldCategoryList) ? (int)(this.Height * MAX_HEIGTH_MEASUREFIELDS_CATEGORIES) :  (int)(this.Height * MAX_HEIGTH_SPLITFIELDS_CATEGORIES);

            // The new cap takes effect in the category list's next paint or layout. Nothing here
            // shrinks it at once.
            categoryList.MaxHeigth = heigth; 
            categoryList.Location = new System.Drawing.Point(0, Height - categoryList.Height);
            categoryList.Size = new System.Drawing.Size(Width, categoryList.Height);
           
            listView.SetBounds(0, quickFind.Height, Width, this.Height - quickFind.Height - categoryList.Height);
           
        }
    }
}
