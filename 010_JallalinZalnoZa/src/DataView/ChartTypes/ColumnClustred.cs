/*
 * Lays out vertical columns, with categories along the X axis as a text list and values along the
 * Y axis. ProcessSeries copies each series' values into ch.Values and creates a zero offset when
 * none was passed. visualizeSeries places one rectangle per non-NaN value, adds its label and sets
 * the axis data bounds. The stack flag switches between side-by-side columns inside a category
 * slot and full-width columns drawn from the running offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class ColumnClustred : AbstractChartType
    {
        public ColumnClustred()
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
                List<List<bool>> hideds = new List<List<bool>>();
                foreach (Series series in allSeries)
                {
                    values.Add(series.Values.GetClonedList(Controls.TabElements.MeasureFieldCategories.Values));
                }

                if (offset == null)
                {
                    // The baseline starts at zero with one slot per category of the first series.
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
            float max = 0f;
            // With logarithmic zoom on and the axis not fully logarithmic, min starts at
            // float.MaxValue so the minimum comes only from the data; otherwise zero stays on the
            // axis.
            float min = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0f;
            // Labels are cleared first, so only the labels from this pass remain.
            ch.ChartLabels.Clear();
            List<List<float>> values = ch.Values;
            float size = 1f - ch.ChartConfiguration.Gap;
            // Category j gets a slot of width 1 - Gap centred on j, shared evenly by the series;
            // Gap 0.2 with two series and InlineGap 0.5 gives slotWidth 0.4 and barWidth 0.2.
            float slotWidth = size / (float)values.Count;
            float barWidth = size;
            if (!stack)
            {
                barWidth = slotWidth * (1f - ch.ChartConfiguration.InlineGap);
            }

            // when stacking series, keep track of positive and negative offsets seperatly
            float[] negativeOffset = new float[values[0].Count];
            for (int i = 0; i < values.Count; i++)
            {
                Series series = ch.SplitFieldSeries.AllSeries[i];
                ChartEntity chartEntity = new ChartEntity(ch.SplitFieldSeries, series, -1, series.Caption);
                // Each series is read up to its own length; NaN values get no column, no label and
                // no part in min/max.
                for (int j = 0; j < values[i].Count; j++)
                {
                    if (!float.IsNaN(values[i][j]))
                    {
                        // In that example, series 1 at category 3 gets x = 3 - 0.4 + 0.4 + 0.1 =
                        // 3.1, so it spans 3.1 to 3.3 inside slot 3.0 to 3.4. Stacked columns skip
                        // the slot and are centred on j.
                        float x = (float)j - size / 2 + slotWidth * i + (slotWidth * ch.ChartConfiguration.InlineGap) / 2f;
                        if (stack)
                        {
                            x = (float)j - barWidth / 2f;
                        }
                        // This rectangle runs from the baseline up to the value and is replaced
                        // below when the value is negative.
                        RectangleF r = new RectangleF(x, offset[j], barWidth, values[i][j] - offset[j]);

                        float y = values[i][j];
                        // For ColumnStacked100, the label shows the segment height times 100 as a
                        // percentage.
                        if (this is ColumnStacked100)
                            ch.ChartLabels.Add(new ChartLabel(new PointF(x + barWidth / 2, y), ChartLabelOffsetType.OnTopCenter, (y - offset[j]) * 100, true));
                        else
                            ch.ChartLabels.Add(new ChartLabel(new PointF(x + barWidth / 2, y), ChartLabelOffsetType.OnTopCenter, y));

                        if (values[i][j] >= 0)
                        {
                            chartEntity.Path.AddRectangle(r);
                            if (stack)
                            {
                                // When stacking, the top of this column becomes the next series'
                                // baseline.
                                offset[j] = values[i][j];
                            }
                        }
                        else
                        {
                            // A negative column starts at the value and has height |value| -
                            // |negative baseline|; when stacking, the value then becomes the
                            // negative baseline.
                            r = new RectangleF(x, values[i][j], barWidth, Math.Abs(values[i][j]) - Math.Abs(negativeOffset[j]));
                            chartEntity.Path.AddRectangle(r);
                            if (stack)
                            {
                                negativeOffset[j] = values[i][j];
                            }
                        }

                        max = Math.Max(max, values[i][j]);
                        min = Math.Min(min, values[i][j]);
                    }
                }

                ch.ChartEntities.Add(chartEntity);
            }

            ch.ChartConfiguration.YAxis.MaxDataValue = max;
            ch.ChartConfiguration.YAxis.MinDataValue = min;
            // The X bounds are category indices, 0 to count - 1.
            ch.ChartConfiguration.XAxis.MaxDataValue = values[0].Count - 1;
            ch.ChartConfiguration.XAxis.MinDataValue = 0d;

            return offset;
        }

    }
}
