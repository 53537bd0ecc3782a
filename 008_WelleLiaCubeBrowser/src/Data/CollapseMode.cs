namespace WelleLia.CubeBrowser.Data
{
    /// <summary>
    /// How a split field's lines are folded into total lines. None, All and ExpandAll all keep
    /// every member line (nothing is collapsed); the other modes replace the lines with one line
    /// holding their sum, average, count, minimum, maximum or percentile.
    /// </summary>
    public enum CollapseMode
    {
        None = 0,
        All = None,
        ExpandAll = None,
        Sum = 1,
        Average = 2,
        Count = 3,
        Min = 4,
        Max = 5,
        Percentile = 6
    }
}
