/*
 * Callbacks that pass the split ribbon button that was opened or clicked.
 */
namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    internal delegate void RibbonButtonSplitOpenedHandler(global::Jallalin.ZalnoZa.Gui.RibbonElements.RibbonButtonSplit source);

    internal delegate void RibbonButtonSplitClickedHandler(global::Jallalin.ZalnoZa.Gui.RibbonElements.RibbonButtonSplit source);
}
