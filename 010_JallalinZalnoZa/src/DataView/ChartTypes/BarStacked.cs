/*
 * Draws stacked horizontal bars. After BarClustred's setup, ProcessSeries rebuilds the values,
 * passes them through MakeStacked and, when enabled, through UseStackedOffset with the incoming
 * offset. BarClustred's drawing routine then runs with stack set, so each bar starts where the
 * previous series ended.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class BarStacked : BarClustred
    {
        /// <summary>
        /// The implicit BarClustred constructor runs first and has already set these four flags.
        /// </summary>
        public BarStacked()
        {
            Cumulativable = true;
            Differencable = true;
            Normalizable = true;
            SlidingAverageable = true;
        }

        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.XAxis.UseInbetweenTickers = false;
            if (cc.XAxis.Type != AxisType.Data)
            {
                cc.XAxis.Type = AxisType.Data;
                cc.XAxis.DrawAxis = true;
                cc.XAxis.DrawGridLines = true;
            }

            // When label orientation is automatic, value labels are laid out horizontally.
            if (cc.ValueLabelAutomaticOrientation)
            {
                cc.ValueLabelOrientation = Orientation.Horizontal;
            }

            cc.YAxis.UseInbetweenTickers = true;
            if (cc.YAxis.Type != AxisType.TextList)
            {
                cc.YAxis.Type = AxisType.TextList;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = false;
            }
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
                // BarClustred.ProcessSeries already fills ch.Values and allocates offset when it
                // is null; the values rebuilt below replace ch.Values at the end.
                base.ProcessSeries(ch, ref offset);
                ChartConfiguration chartConfiguration = ch.ChartConfiguration;
                List<List<float>> values = new List<List<float>>();
                List<List<bool>> hideds = new List<List<bool>>();
                foreach (Series series in allSeries)
                {
                    values.Add(series.Values.GetClonedList(Controls.TabElements.MeasureFieldCategories.Values));
                }

                //Add stack
                MakeStacked(values, true, chartConfiguration.IsLogarithmic, chartConfiguration.LogBase);

                // The incoming offset is folded in only when the type allows it and the
                // configuration asks for it.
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
            // Only the shared drawing routine runs here; BarClustred.VisualizeSeries and its base
            // call are skipped.
            return visualizeSeries(ch, offset, true);
        }
    }
}
