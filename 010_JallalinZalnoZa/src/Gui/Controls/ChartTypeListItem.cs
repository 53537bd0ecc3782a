/*
 * Wraps a chart type for a list control, whose shown text comes from ToString: the chart type's
 * caption attribute text when one exists, else the chart type's own ToString.
 */
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Attributes;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class ChartTypeListItem
    {
        public ChartType ChartType { get; protected set; }

        public ChartTypeListItem(ChartType chartType)
        {
            ChartType = chartType;
        }

        override public string ToString()
        {
            CaptionAttribute ca = CaptionAttribute.Get(ChartType);
            if (ca != null)
                return ca.Text;
            else
                return ChartType.ToString();
        }
    }
}
