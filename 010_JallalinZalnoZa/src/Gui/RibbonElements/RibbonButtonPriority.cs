namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    /// <summary>
    /// Named values for RibbonElement.Priority, which is an int (RibbonChart and RibbonMap give
    /// plain numbers). When a ribbon runs out of room, Ribbon.adjustElements moves the element
    /// with the lowest number first; elements given no priority stand at 0. These names lie below
    /// 0, Hide lowest, and skip -1, which adjustElements uses for "none found yet".
    /// </summary>
    internal static class RibbonButtonPriority
    {
        internal const int Low = -2;
        internal const int Lowest = -3;
        internal const int Hide = -4;
    }
}
