using System;
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
    /// <summary>
    /// Where a measure sits in the active view. A chart type or view names the categories it
    /// accepts as a combination of these flags.
    /// </summary>
    [Flags]
    internal enum MeasureFieldCategories
    {
        Values = 0x1,
        XAxis = 0x2,
        YAxis = 0x4,
        Size = 0x8,
        MapSize = 0x10,
        GantBase = 0x20,
        GantSize = 0x40,
        NotUsed = 0x80
    }

    /// <summary>
    /// Where a split field sits in the active view. Each view accepts filters plus one column-side
    /// and one row-side category (see Session.PositionFromCategory).
    /// </summary>
    [Flags]
    internal enum SplitFieldCategories
    {
        Filters = 0x1,
        Series = 0x2,
        ValueAxis = 0x4,
        Point = 0x8,
        PointSplit = 0x10,
        Rows = 0x20,
        Columns = 0x40,
        Size = 0x80,
        GeographicLocation = 0x100
    }

    internal delegate void SessionCategoriesHandler(Session source);

    internal delegate void SessionNameUpdatedHandler(Session source);

    internal delegate void SessionClosedHandler(Session source);

    internal delegate void MeasureFieldInsertedHandler(Session source, MeasureField field, MeasureFieldCategories category, int index);

    internal delegate void MeasureFieldRemovedHandler(Session source, MeasureField field, MeasureFieldCategories category);

    internal delegate void MeasureFieldMovedHandler(Session source, MeasureField field, MeasureFieldCategories from, MeasureFieldCategories to, int index);

    internal delegate void SplitFieldInsertedHandler(Session source, SplitItem field, SplitFieldCategories category, int index);

    internal delegate void SplitFieldRemovedHandler(Session source, SplitItem field, SplitFieldCategories category);
}
