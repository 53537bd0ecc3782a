/*
 * Lists the chart kinds in declaration order from zero, each tagged with a Caption attribute that
 * holds a spaced name and an empty second string.
 */
using Jallalin.ZalnoZa.Attributes;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    enum ChartType
    {
        [Caption("Area stacked", "")]
        AreaStacked,
        [Caption("Column stacked", "")]
        ColumnStacked,
        [Caption("Line stacked", "")]
        LineStacked,
        /// <summary>
        /// The three 100% variants follow the three plain stacked kinds, so AreaStacked100 to
        /// LineStacked100 are numbered 3 to 5.
        /// </summary>
        [Caption("Area stacked 100%", "")]
        AreaStacked100,
        [Caption("Column stacked 100%", "")]
        ColumnStacked100,
        [Caption("Line stacked 100%", "")]
        LineStacked100,
        [Caption("Line", "")]
        Line,
        [Caption("Area", "")]
        Area,
        [Caption("Column clustered", "")]
        ColumnClustred,
        [Caption("Bar stacked", "")]
        BarStacked,
        [Caption("Bar stacked 100%", "")]
        BarStacked100,
        [Caption("Bar clustered", "")]
        BarClustred,
        [Caption("Bar Gantt", "")]
        BarGant,
        [Caption("Column Gantt", "")]
        ColumnGant,
        [Caption("Pie", "")]
        Pie,
        [Caption("Pie Super", "")]
        PieSuper,
        /// <summary>
        /// XyChart is captioned Bubble, so its caption and identifier differ and anything matching
        /// captions sees Bubble.
        /// </summary>
        [Caption("Bubble", "")]
        XyChart,
        [Caption("Scatter", "")]
        Scatter,
        [Caption("Column waterfall", "")]
        ColumnWaterfall,
        [Caption("Bar waterfall", "")]
        BarWaterfall,
        [Caption("XY VFF", "")]
        XYvff,
        /// <summary>
        /// XyBox is captioned Cost of supply.
        /// </summary>
        [Caption("Cost of supply", "")]
        XyBox
    }
}
