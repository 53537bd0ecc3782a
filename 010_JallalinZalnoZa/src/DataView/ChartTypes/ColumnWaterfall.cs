/*
 * Draws a waterfall of columns. ProcessSeries copies each series' values into ch.Values, shifted
 * by a stacked offset when that is turned on. VisualizeSeries reads that list back and builds one
 * path per series. Within each category slot the series stand side by side, and each bar starts
 * where the running total of the earlier series in that slot ended, so the columns step up or
 * down. The Y range comes from those running totals rather than from the single values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.Controls.TabElements;
using System.Drawing;
using System.Drawing.Drawing2D;
using WelleLia.CubeBrowser.Data;
using Jallalin.ZalnoZa.DataView.Drawing;
namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    class ColumnWaterfall:AbstractChartType
    {
        /// <summary>
        /// Both flags are set for every instance, so each waterfall chart allows normalizing and
        /// sliding averages of its values.
        /// </summary>
        public ColumnWaterfall()
        {
            Normalizable = true;
            SlidingAverageable = true;
        }
        public override void InitializeChartType(ChartConfiguration cc)
        {            
            base.InitializeChartType(cc);
            cc.YAxis.UseInbetweenTickers = false;

            // The draw flags are reset only when the axis type has to change, so settings made on
            // an axis that already has the right type are kept.
            if (cc.YAxis.Type != AxisType.Data)
            {
                cc.YAxis.Type = AxisType.Data;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = true;
            }
            cc.XAxis.UseInbetweenTickers = true;
            if (cc.XAxis.Type != AxisType.TextList)
            {
                cc.XAxis.Type = AxisType.TextList;
                cc.XAxis.DrawAxis = true;
                cc.XAxis.DrawGridLines = false;
            }

            cc.ProptionalScale = false;
            cc.DrawFill = true;
        }

        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            base.VisualizeSeries(ch, offset);
            if (ch.Values == null || ch.Values.Count == 0)
                return offset;

            List<List<float>> yValueSeries = ch.Values;

            // max starts at 0, so zero is always inside the Y range. min starts at float.MaxValue
            // only under logarithmic zoom on a non-logarithmic axis or with logarithmic axes off,
            // which lets the range hug the data; otherwise it starts at 0 as well.
            float max = 0, min = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0;

            ch.ChartLabels.Clear();

            // Gap is the share of each slot left empty, and the rest is split evenly between the
            // series: Gap 0.2 with 4 series gives totalGap 0.8 and barWidth 0.2.
            float totalGap = 1 - ch.ChartConfiguration.Gap;
            float barWidth = totalGap / (yValueSeries.Count);

            // There is one running total per category, sized from the first series, and it
            // collects every series' values at that category in turn.
            float[] offsets = new float[yValueSeries[0].Count];

            for (int i = 0; i < yValueSeries.Count; i++)
            {
                ChartEntity ce = new ChartEntity(ch.SplitFieldSeries, ch.SplitFieldSeries.AllSeries[i], -1, ch.SplitFieldSeries.AllSeries[i].Caption);


                for (int j = 0; j < yValueSeries[i].Count; j++)
                {

                    if (!float.IsNaN(yValueSeries[i][j]))
                    {

                        // The bar's left edge is the slot centre j, minus half the used width,
                        // plus this series' place, plus half of its inner gap: j=2, i=1, totalGap
                        // 0.8, barWidth 0.2 and InlineGap 0.5 give 2 - 0.4 + 0.2 + 0.05 = 1.85.
                        float x = j - totalGap / 2 + barWidth * i + (barWidth * ch.ChartConfiguration.InlineGap) / 2;

                        float y = offsets[j];

                        // A negative value moves the bar's bottom down by its size, so the
                        // rectangle spans from the new total up to the old one: a total of 5
                        // followed by -2 gives a bar from 3 to 5 and a new total of 3.
                        if (yValueSeries[i][j] < 0)
                            y += yValueSeries[i][j]; // changes based on negative


                        offsets[j] += yValueSeries[i][j]; // running count

                        ce.Path.AddRectangle(new RectangleF(x, y, barWidth * (1 - ch.ChartConfiguration.InlineGap), Math.Abs(yValueSeries[i][j])));

                        // The label sits at the new running total, but its value is this step's
                        // own value, not the total.
                        ch.ChartLabels.Add(new ChartLabel(new PointF(x + barWidth / 2, offsets[j]), ChartLabelOffsetType.OnTopCenter, yValueSeries[i][j]));
                        max = Math.Max(max, offsets[j]);
                        min = Math.Min(min, offsets[j]);
                    }
                }


                ch.ChartEntities.Add(ce);
            }

            ch.ChartConfiguration.YAxis.MaxDataValue = max;
            ch.ChartConfiguration.YAxis.MinDataValue = min;

            // The X range covers the category indexes 0 to count-1 of the first series.
            ch.ChartConfiguration.XAxis.MaxDataValue = yValueSeries[0].Count - 1;
            ch.ChartConfiguration.XAxis.MinDataValue = 0;

            return offset;
        }


        /// <summary>
        /// The base step runs only when split series exist; otherwise ch.Values is left as it was.
        /// </summary>
        public override void ProcessSeries(ChartHolder ch, ref float[] offset)
        {
            List<Series> series = null;
            if (ch.SplitFieldSeries != null) series = ch.SplitFieldSeries.AllSeries;

            if (series != null)
            {
                base.ProcessSeries(ch, ref offset);
                ChartConfiguration cc = ch.ChartConfiguration;


                List<List<float>> yValueSeries = new List<List<float>>();

                foreach (Series s in series)
                {
                    // One list is added per series in AllSeries order, so ch.Values[i] matches
                    // AllSeries[i], which VisualizeSeries uses to name each entity.
                    yValueSeries.Add(s.Values.GetClonedList(MeasureFieldCategories.Values));
                }

               
                // The stacked offset is applied only when the chart type allows compounding, the
                // configuration asks for it and the caller passed an offset array.
                if (CanUseCompoundOffset)
                {
                    if (cc.CompoundStackedOffset && offset != null)
                    {
                        UseStackedOffset(yValueSeries, ref offset);
                    }
                }



                ch.Values = yValueSeries;
            }


        }




    }
}
