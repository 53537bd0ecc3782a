/*
 * Four groups of measure field buttons: main, units, calculation and other.
 */
namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    internal enum ActiveMeasureFieldButtonsType
    {
        Main,
        Units,
        Calculation,
        Other
    }
}
