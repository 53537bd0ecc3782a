/*
 * Builds filled area shapes for a chart whose categories run along the X axis as a text list and
 * whose values run along the Y axis. ProcessSeries copies each series' values into ch.Values and
 * makes sure an offset array exists. VisualizeSeries then turns every range of every series into
 * closed path figures drawn between a baseline (offset) and the series values, adds a label per
 * drawn point, and sets both axes' data bounds. The offset array is shared state: with stack set,
 * each series' tops become the baseline for the next series, and the array is returned so later
 * calls can continue from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    class Area : AbstractChartType
    {
        public Area() : base()
        {
            Cumulativable = true;
            Differencable = true;
            Normalizable = true;
            SlidingAverageable = true;
        }

        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.YAxis.UseInbetweenTickers = false;
            // Axis type and the axis and grid flags are only reset when the type differs, so
            // settings on an axis that already has the right type are kept.
            if (cc.YAxis.Type != AxisType.Data)
            {
                cc.YAxis.Type = AxisType.Data;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = true;
            }

            cc.XAxis.UseInbetweenTickers = false;
            if (cc.XAxis.Type != AxisType.TextList)
            {
                cc.XAxis.Type = AxisType.TextList;
                cc.XAxis.DrawAxis = true;
                cc.XAxis.DrawGridLines = false;
            }
            cc.ProptionalScale = false;
            cc.DrawFill = true;
        }

        public override void ProcessSeries(ChartHolder ch, ref float[] offset)
        {
            List<Series> allSeries = null;
            if (ch.SplitFieldSeries != null)
                allSeries = ch.SplitFieldSeries.AllSeries;

            if (allSeries != null && allSeries.Count > 0)
            {
                // With a single category every range is one point, which visualizeSeries draws as
                // a centred rectangle, and the X axis switches to in-between tickers to match.
                if (allSeries[0].Values.Count == 1)
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = true;
                else
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = false;
                base.ProcessSeries(ch, ref offset);
                ChartConfiguration chartConfiguration = ch.ChartConfiguration;
                List<List<float>> values = new List<List<float>>();
                List<List<bool>> hideds = new List<List<bool>>();
                foreach (Series series in allSeries)
                {
                    values.Add(series.Values.GetClonedList(Controls.TabElements.MeasureFieldCategories.Values));
                }

                if (offset == null)
                {
                    // A missing offset becomes an all-zero baseline with one slot per category of
                    // the first series, so every series is assumed to be at least that long.
                    offset = new float[values[0].Count];
                }

                ch.Values = values;
            }
        }

        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            base.VisualizeSeries(ch, offset);
            return visualizeSeries(ch, offset, false);
        }

        protected float[] visualizeSeries(ChartHolder ch, float[] offset, bool stack)
        {
            if (ch.Values == null)
            {
                return offset;
            }

            var values = ch.Values;
            float max = 0;
            // When logarithmic zoom is on and the axis is not fully logarithmic, min starts at
            // float.MaxValue so the Y minimum comes only from the data; otherwise it starts at 0,
            // which keeps zero on the axis. max always starts at 0.
            float min = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0;

            for (int i = 0; i < values.Count; i++)
            {
                Series series = ch.SplitFieldSeries.AllSeries[i];
                ChartEntity chartEntity = new ChartEntity(ch.SplitFieldSeries, series, -1, series.Caption);

                foreach (Series.Range range in series.Ranges)
                {
                    // outsideRange is the enclosing range from ch.Ranges; if none contains this range it
                    // stays default, which affects the neighbour checks below.
                    Series.Range outsideRange = default(Series.Range);
                    foreach (Series.Range item in ch.Ranges)
                    {
                        if (item.InRange(range))
                        {
                            outsideRange = item;
                            break;
                        }
                    }

                    // curr is the value at the range's last index; it feeds min/max, the end label
                    // and, when stacking, the baseline at range.To.
                    float curr = values[i][range.To];

                    min = Math.Min(min, curr);
                    max = Math.Max(max, curr);

                    // Labels show the height above the baseline, which is the series' own share
                    // when stacked; for AreaStacked100 this height is scaled by 100 and flagged as
                    // a percentage, so curr 0.7 over offset 0.4 gives 30.
                    if (this is AreaStacked100)
                        ch.ChartLabels.Add(new ChartLabel(new PointF(range.To, curr), ChartLabelOffsetType.OnTopCenter, (curr - offset[range.To]) * 100, true));
                    else
                        ch.ChartLabels.Add(new ChartLabel(new PointF(range.To, curr), ChartLabelOffsetType.OnTopCenter, curr - offset[range.To]));


                    if (range.From == range.To)
                    {
                        // A one-point range that fills its whole enclosing range has no
                        // neighbours, so it becomes a bar of width 1 - Gap centred on the index:
                        // Gap 0.2 at index 3 spans x 2.6 to 3.4, from the baseline up to curr.
                        if (range.From == outsideRange.From && range.To == outsideRange.To)
                        {
                            chartEntity.Path.AddRectangle(new RectangleF(range.From - (1 - ch.ChartConfiguration.Gap) / 2, offset[range.From], 1 - ch.ChartConfiguration.Gap, curr - offset[range.From]));
                        }
                        else
                        {
                            // Otherwise the point is joined to each neighbour inside the enclosing
                            // range by a triangle that falls to that neighbour's baseline.
                            chartEntity.Path.StartFigure();
                            if (range.From > outsideRange.From && range.From > 0)
                            {
                                chartEntity.Path.AddLine(range.From, offset[range.From], range.From - 1, offset[range.From - 1]);
                                chartEntity.Path.AddLine(range.From - 1, offset[range.From - 1], range.From, curr);
                            }
                            if (range.To < outsideRange.To)
                            {
                                chartEntity.Path.AddLine(range.From, curr, range.From + 1, offset[range.From + 1]);
                                chartEntity.Path.AddLine(range.From + 1, offset[range.From + 1], range.From, offset[range.From]);
                            }
                            chartEntity.Path.CloseFigure();
                        }
                    }
                    else
                    {
                        chartEntity.Path.StartFigure();
                        int endIdx = range.To;
                        // A multi-point range is widened by one index on each side that still lies
                        // in the enclosing range, so the area slopes down to the baseline there
                        // instead of ending in a vertical edge.
                        if (range.To < outsideRange.To)
                        {
                            endIdx++;
                        }
                        int startIdx = range.From;
                        if (range.From > outsideRange.From)
                        {
                            startIdx--;
                        }

                        // The bottom edge runs backwards along the baseline and the loop below
                        // runs forwards along the top, together forming one closed outline.
                        for (int j = endIdx; j > startIdx; j--)
                        {
                            chartEntity.Path.AddLine((float)j, offset[j], (float)(j - 1), offset[j - 1]);
                        }

                        // For range 2..4 inside 0..6: startIdx 1 and endIdx 5, so the top goes
                        // from offset[1] to values[2], along values[2..4], then from values[4]
                        // down to offset[5].
                        for (int l = startIdx; l < endIdx; l++)
                        {
                            float top = values[i][l];

                            // The widened left index takes the baseline as its top and is left out
                            // of min/max, so its label value is 0.
                            if (l < range.From)
                                top = offset[l];
                            else
                            {
                                min = Math.Min(min, values[i][l]);
                                max = Math.Max(max, values[i][l]);
                            }


                            float nextTop = values[i][l + 1];

                            if (l >= range.To)
                                nextTop = offset[l + 1];

                            chartEntity.Path.AddLine((float)l, top, (float)(l + 1), nextTop);
                            if (this is AreaStacked100)
                                ch.ChartLabels.Add(new ChartLabel(new PointF((float)l, top), ChartLabelOffsetType.OnTopCenter, (top - offset[l]) * 100, true));
                            else
                                ch.ChartLabels.Add(new ChartLabel(new PointF((float)l, top), ChartLabelOffsetType.OnTopCenter, top - offset[l]));

                            if (stack)
                            {
                                // Writing the top into offset makes this series the next one's
                                // baseline; at the widened left index the top already equals
                                // offset.
                                offset[l] = top;
                            }
                        }
                        chartEntity.Path.CloseFigure();
                    }
                    
                    // The loop above stops before endIdx, so offset[range.To] is set here; this
                    // also covers the one-point branch.
                    if (stack)
                    {
                        offset[range.To] = curr;
                    }
                }

                ch.ChartEntities.Add(chartEntity);
            }

            ch.ChartConfiguration.YAxis.MaxDataValue = max;
            ch.ChartConfiguration.YAxis.MinDataValue = min;
            ch.ChartConfiguration.XAxis.MaxDataValue = values[0].Count - 1;
            ch.ChartConfiguration.XAxis.MinDataValue = 0;

            return offset;
        }

    }
}
