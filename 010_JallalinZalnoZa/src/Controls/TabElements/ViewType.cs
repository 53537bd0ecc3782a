/*
 * Names the three ways a tab can present data: as a table, a chart or a map. The members keep
 * default values, so Table is 0, Chart is 1 and Map is 2.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.MapEssentials;
using Jallalin.ZalnoZa.Gui.ChartTypes;
using Jallalin.ZalnoZa.Utilities;
using MapType = Jallalin.ZalnoZa.Gui.Map.MapType;
using CommonResources = Jallalin.ZalnoZa.Internal.Properties.Resources;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
	internal enum ViewType
	{
		Table,
		Chart,
		Map
	}
}
