namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// What an axis shows: values (Data, LinearAxis), one label per position (TextList, Category),
    /// or nothing but the unit circle of a pie (Pie).
    /// </summary>
    internal enum AxisType
    {
        Data,
        TextList,
        Category,
        LinearAxis,
        Pie
    }

    /// <summary>Direction the labels of an axis are written in.</summary>
    internal enum AxisLabelOrientation
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Which labels a text-list axis shows: as many as fit (Auto), every second (Auto2), every
    /// fifth (Auto5) or all of them.
    /// </summary>
    internal enum AxisLabelFrequencyAutoType
    {
        Auto,
        Auto2,
        Auto5,
        All
    }

    /// <summary>Where a value label stands relative to the point it belongs to.</summary>
    internal enum ChartLabelOffsetType
    {
        OnTopLeft,
        OnTopCenter,
        OnTopRight,
        OnBottomLeft,
        OnBottomCenter,
        OnBottomRight,
        OnLeft,
        OnRight
    }

    /// <summary>Where the legend stands; Custom places it at Legend.LegendPoint.</summary>
    internal enum LegendAlignment
    {
        Top,
        Right,
        Bottom,
        Left,
        BottomRight,
        Custom
    }
}
