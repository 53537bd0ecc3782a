namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    /// <summary>
    /// Which of the data manager's lists holds a split field shown in the filter panel; Undefined
    /// when it is in none of them.
    /// </summary>
    internal enum FilterPanelFieldLocation
    {
        Undefined,
        Filters,
        Rows,
        Columns
    }
}
