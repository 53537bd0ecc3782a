/*
 * Callback that receives the ribbon element raising the invalidate notice.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal delegate void RibbonElementInvalidateHandler(RibbonElement source);
}
