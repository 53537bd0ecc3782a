/*
 * Scroll directions, horizontal and vertical, and a callback passing the changed scroll bar.
 */
namespace Jallalin.ZalnoZa.Gui.ScrollBar
{
    internal enum ScrollOrientation
    {
        HorisontalScroll,
        VerticalScroll
    }

    internal delegate void ScrollBarChangedHandler(ScrollBar scrollBar);
}
