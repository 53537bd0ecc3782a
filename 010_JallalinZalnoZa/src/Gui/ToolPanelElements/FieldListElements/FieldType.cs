/*
 * Two field kinds in the field list: measure and split.
 */
namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    internal enum FieldType
    {
        MeasureField, SplitField
    }
}
