/*
 * Declares two states for an item's members, loading or normal, and the callback a tool panel item
 * raises to ask for invalidation.
 */
using NLog;
using Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.MapEssentials;
using Jallalin.ZalnoZa.DataView.Measure;
using Jallalin.ZalnoZa.DataView.Split;
using Jallalin.ZalnoZa.DataView.ValueObjects;
using Jallalin.ZalnoZa.Gui.ChartTypes;
using Jallalin.ZalnoZa.Gui.ChartTypes.XYChart.XYQueriesViews;
using Jallalin.ZalnoZa.Gui.Chartsformat;
using Jallalin.ZalnoZa.Gui.Map.Mapsformat;
using Jallalin.ZalnoZa.Gui.ToolsPanel.CalculationPanel;
using Jallalin.ZalnoZa.Gui.UnitsOfMeasure;
using Jallalin.ZalnoZa.Utilities;
using System.Timers;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.ToolPanelElements
{
	internal enum ItemMemberState
	{
		Loading,
		Normal
	}

	/// <summary>
	/// The item passes itself, so a single handler can tell which item asked.
	/// </summary>
	internal delegate void ItemRequestInvalidationHandler(ToolPanelItem item);
}
