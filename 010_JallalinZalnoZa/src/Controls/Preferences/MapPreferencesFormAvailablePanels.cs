/*
 * Lists the three panels a map preferences form can show: legend options, layers and projections.
 */
namespace Jallalin.ZalnoZa.Controls.Preferences
{
	internal enum MapPreferencesFormAvailablePanels
	{
		LegendOptions,
		Layers,
		Projections,
	}
}
