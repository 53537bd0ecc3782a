/*
 * Names which side of a category changed, width or height, and declares a callback that passes the
 * category and that side.
 */
namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    internal enum ChangedDimension { Width, Height }
    internal delegate void SizeChangedHandler(global::Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements.Category source, global::Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements.ChangedDimension dimension);
}
