/*
 * Enumerates the kinds of chart configuration change, roughly one member per setting, numbered
 * from zero in declaration order, so ChartType is 0 and ChangeFieldOrChartType is 38.
 */
namespace Jallalin.ZalnoZa.DataView.ChartTypes 
{
    enum ChartConfigurationChangedType
    {
        ChartType,
        DrawAxes,
        DrawFill,
        ProptionalScale,
        Gap,
        InlineGap,
        Margin,
        DrawTitle,
        DrawPlotArea,
        Title,
        DrawLegend,
        LegendAlignment,
        TitleAlignment,
        Padding,
        UseFixedOrientation,
        Orientation,
        GridUnit,
        DrawGrid,
        AxisAtEdge,
        Maxvalue,
        Minvalue,
        Majorunit,
        Minorunit,
        Width,
        Height,
        AxisTitle,
        PatternStyle,
        SplitMultipleLevels,
        DefaultLoaded,
        LineSettings,
        LineMarkerType,
        LogarithmicAxises, 
        FactorsPerDecade, 
        LogBase, 
        LogarithmicAxisZoom,
        IsLogarithmicChart,
        AllValuesCalcLogarithmic,
        /// <summary>
        /// Init and ChangeFieldOrChartType come after the per-setting members, so inserting a
        /// member earlier shifts their numeric values.
        /// </summary>
        Init,
        ChangeFieldOrChartType
    }
}
