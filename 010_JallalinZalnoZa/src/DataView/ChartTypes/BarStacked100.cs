/*
 * Draws percentage-stacked horizontal bars. ProcessSeries copies the values, applies
 * Make100Percent, MakeStacked and CapMaxValues with a limit of 1, and can fold in the incoming
 * offset. The drawing routine then runs with stack set. The X axis and value labels are marked as
 * percentages, and labels show segment lengths times 100.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class BarStacked100 : BarClustred
    {
        public BarStacked100()
        {
            // The implicit BarClustred constructor has already set the other capability flags.
            SlidingAverageable = true;
        }
        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.XAxis.UseInbetweenTickers = false;
            cc.ValueLabelformatPercent = true;
            if (cc.XAxis.Type != AxisType.Data)
            {
                cc.XAxis.Type = AxisType.Data;
                cc.XAxis.DrawAxis = true;
                cc.XAxis.DrawGridLines = true;
            }

            cc.YAxis.UseInbetweenTickers = true;
            if (cc.YAxis.Type != AxisType.TextList)
            {
                cc.YAxis.Type = AxisType.TextList;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = false;
            }
            cc.XAxis.IsPercent = true;
            cc.DrawFill = true;
            cc.ProptionalScale = false;
        }

        public override void ProcessSeries(ChartHolder ch, ref float[] offset)
        {
            List<Series> allSeries = null;
            if (ch.SplitFieldSeries != null)
                allSeries = ch.SplitFieldSeries.AllSeries;

            if (allSeries != null && allSeries.Count > 0)
            {
                base.ProcessSeries(ch, ref offset);
                ChartConfiguration chartConfiguration = ch.ChartConfiguration;
                List<List<float>> values = new List<List<float>>();
                foreach (Series series in allSeries)
                {
                    values.Add(series.Values.GetClonedList(Controls.TabElements.MeasureFieldCategories.Values));
                }

                // These three steps run in this order on the cloned lists, and the result replaces
                // the ch.Values that BarClustred.ProcessSeries stored.
                Make100Percent(values);
                MakeStacked(values, true, chartConfiguration.IsLogarithmic, chartConfiguration.LogBase);
                CapMaxValues(values, 1f);

                if (CanUseCompoundOffset)
                {
                    if (chartConfiguration.CompoundStackedOffset)
                    {
                        if (offset != null)
                        {
                            UseStackedOffset(values, ref offset);

                        }
                    }
                }

                ch.Values = values;
            }
        }

        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            // BarClustred.VisualizeSeries and its base call are skipped for this type.
            return visualizeSeries(ch, offset, true);
        }
    }
}
