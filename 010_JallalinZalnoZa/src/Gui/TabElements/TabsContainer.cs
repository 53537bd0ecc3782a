/*
 * Callbacks for a view change, a close click and a new active tab, plus the views Table zero,
 * Chart one and Map two.
 */
namespace Jallalin.ZalnoZa.Gui.TabElements
{
    internal delegate void ViewTypeChangedHandler(ViewType view);
    internal delegate void CloseButtonClickedHandler();
    internal delegate void ActiveTabChangedHandler(TabBase tab);

    internal enum ViewType
    {
        Table = 0,
        Chart = 1,
        Map = 2
    }
}
