/*
 * Names the eleven panels the preferences form can show, among them axis, title, legend, gridline,
 * chart type, palette and calculation options.
 */
namespace Jallalin.ZalnoZa.Gui.Preferences
{
    internal enum PreferencesFormAvailablePanels
    {
        XAxisOptions,
        YAxisOptions,
        AxisTitleOptions,
        TitleOptions,
        LegendOptions,
        GridlinesOptions,
        ChartTypeOptions,
        ColorPaletteOptions,
        ChartGeneral,
        CompoundChartOptions,
        GeneralCalculation
    }
}
