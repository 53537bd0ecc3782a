/*
 * Callbacks that hand over the ribbon button that was clicked or pressed down.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal delegate void RibbonButtonClickedHandler(RibbonButton source);
    internal delegate void RibbonButtonDownHandler(RibbonButton source);
}
