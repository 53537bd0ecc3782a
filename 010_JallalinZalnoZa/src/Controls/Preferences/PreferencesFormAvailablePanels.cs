/*
 * Identifies each page the preferences form can open; members keep default numbering from zero, so
 * XAxisOptions is 0 and GeneralCalculation is 10, and reordering them changes those values.
 */
namespace Jallalin.ZalnoZa.Controls.Preferences
{
	internal enum PreferencesFormAvailablePanels
	{
		// axes
		XAxisOptions,
		YAxisOptions,
		AxisTitleOptions,

		// chart
		TitleOptions,
		LegendOptions,
		GridlinesOptions,
		ChartTypeOptions,

		// palettes
		ColorPaletteOptions,
		ChartGeneral,

		// pie
		CompoundChartOptions,

		GeneralCalculation
	}
}
