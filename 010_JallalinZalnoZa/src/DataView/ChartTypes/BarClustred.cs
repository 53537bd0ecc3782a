/*
 * Lays out horizontal bars, with categories along the Y axis as a text list and values along the X
 * axis. ProcessSeries copies each series' values into ch.Values and creates a zero offset when
 * none was passed. visualizeSeries places one rectangle per non-NaN value, adds its label and sets
 * the axis data bounds. The stack flag switches between side-by-side bars inside a category slot
 * and full-width bars drawn from the running offset, the mode BarStacked and BarStacked100 use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class BarClustred : AbstractChartType
    {
        public BarClustred()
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

        protected float[] visualizeSeries(ChartHolder ch, float[] offset, bool stack)
        {

            if (ch.Values == null)
            {
                return offset;
            }
            float max = 0f;
            float min = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0f;
            // Labels are cleared first, so only the labels from this pass remain.
            ch.ChartLabels.Clear();
            List<List<float>> values = ch.Values;
            float size = 1f - ch.ChartConfiguration.Gap;
            // Each category j gets a slot of width 1 - Gap centred on j, split evenly among the
            // series; for example, Gap 0.2, four series and InlineGap 0.5 give size 0.8, slotWidth
            // 0.2 and barWidth 0.1.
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
                // Every series is read up to the first series' length; NaN values get no bar, no
                // label and no part in min/max.
                for (int j = 0; j < values[0].Count; j++)
                {
                    if (!float.IsNaN(values[i][j]))
                    {
                        // In the example above, series 1 at category 2 gets y = 2 - 0.4 + 0.2 +
                        // 0.05 = 1.85, so its bar spans 1.85 to 1.95 inside slot 1.8 to 2.0.
                        // Stacked bars skip the slot and take the full width centred on j.
                        float y = (float)j - size / 2 + slotWidth * i + (slotWidth * ch.ChartConfiguration.InlineGap) / 2f;
                        if (stack)
                        {
                            y = (float)j - barWidth / 2f;
                        }

                        float x = values[i][j];
                        // Each label sits at the bar's end, centred on the bar's height; for
                        // BarStacked100 it shows the segment length times 100 as a percentage.
                        if (this is BarStacked100)
                            ch.ChartLabels.Add(new ChartLabel(new PointF(x, y + barWidth / 2), ChartLabelOffsetType.OnRight, (x - offset[j]) * 100, true));
                        else
                            ch.ChartLabels.Add(new ChartLabel(new PointF(x, y + barWidth / 2), ChartLabelOffsetType.OnRight, x));

                        if (values[i][j] >= 0)
                        {
                            // A positive bar runs from the baseline to the value; when stacking,
                            // that value becomes the next series' baseline.
                            RectangleF r = new RectangleF(offset[j], y, values[i][j] - offset[j], barWidth);
                            chartEntity.Path.AddRectangle(r);
                            if (stack)
                            {
                                offset[j] = values[i][j];
                            }
                        }
                        else
                        {
                            // A negative bar starts at the value and has width |value| - |negative
                            // baseline|; when stacking, the value then becomes the negative
                            // baseline.
                            RectangleF r = new RectangleF(values[i][j], y, Math.Abs(values[i][j]) - Math.Abs(negativeOffset[j]), barWidth);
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

            ch.ChartConfiguration.XAxis.MaxDataValue = max;
            ch.ChartConfiguration.XAxis.MinDataValue = min;
            ch.ChartConfiguration.YAxis.MaxDataValue = values[0].Count - 1;
            ch.ChartConfiguration.YAxis.MinDataValue = 0d;

            return offset;
        }

        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            base.VisualizeSeries(ch, offset);
            return visualizeSeries(ch, offset, false);
        }

    }
}
