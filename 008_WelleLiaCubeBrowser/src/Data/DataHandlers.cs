using System.Collections.Generic;

namespace WelleLia.CubeBrowser.Data
{
    /// <summary>A line was inserted or removed at index.</summary>
    public delegate void LineOperationHandler(int index);

    /// <summary>A line was moved, or two lines were swapped.</summary>
    public delegate void MoveLineOperationHandler(int indexFrom, int indexTo);

    /// <summary>Each list in ranges holds the lines between from and to that fold into one total line.</summary>
    public delegate void CollapseLinesHandler(List<List<int>> ranges, int from, int to, CollapseMode collapseMode, float percentile);

    /// <summary>The listed lines fold into the line at to.</summary>
    public delegate void CollapseSpecificLinesHandler(List<int> ranges, int to);

    /// <summary>A header cell's SpanAlong changed from oldSpan to newSpan.</summary>
    public delegate void DataAxisItemSpanChangeHandler<HeaderItem>(DataAxisItem<HeaderItem> item, int oldSpan, int newSpan) where HeaderItem : System.IComparable<HeaderItem>;
}
