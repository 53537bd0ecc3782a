/*
 * A Category for one SplitFieldCategories value, stored in Type, with its Name taken from Session;
 * fl_ValidationChanged redraws it through RefreshDraw.
 */
using System;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.Controls.TabElements;
using Design = Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    internal class SplitFieldCategory : Category
    {
        internal SplitFieldCategories Type { get; }

        internal SplitFieldCategory(SplitFieldCategories type)
        {
            Type = type;
            this.Name = Session.GetSplitFieldCategoryName(type);
        }
        void fl_ValidationChanged(object sender, EventArgs e)
        {
            RefreshDraw();
        }
    }
}
