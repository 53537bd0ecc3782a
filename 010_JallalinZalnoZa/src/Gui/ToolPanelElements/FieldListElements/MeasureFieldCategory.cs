/*
 * Category for measure fields that keeps the MeasureFieldCategories value it stands for and takes
 * its Name from Session for that value.
 */
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{

    class MeasureFieldCategory : Category
    {

        private MeasureFieldCategories type;
        internal MeasureFieldCategories Type
        {
            get { return type; }
        }


        internal MeasureFieldCategory(MeasureFieldCategories type)
        {
            this.type = type;
            Name = Session.GetMeasureFieldCategoryName(type);

        }


    }
}
