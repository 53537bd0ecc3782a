/*
 * Draws boxes on an X/Y chart: each value becomes a rectangle whose width is its X value and whose
 * vertical position is its Y value, laid one after another along X. VisualizeSeries adds one
 * entity per value index and series, ordered by index, and sets the axis ranges and the size range
 * from per-index totals. PreDrawTransform later turns every entity into a rectangle in drawing
 * coordinates. It uses running sums of X so each box starts where the previous one ended, and
 * takes each box's height from the size measure.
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
using Jallalin.ZalnoZa.Datastructure;
namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    class XyBox : XyChart
    {
        /// <summary>
        /// The base XyChart setup is kept, with one flag added on top.
        /// </summary>
        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.UseBottomPointBitmapLogic = true;
        }

        /// <summary>
        /// base.VisualizeSeries is not called here; entities are appended to whatever
        /// ch.ChartEntities already holds.
        /// </summary>
        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();
            List<Series> series = null;
            if (ch.SplitFieldSeries != null) series = ch.SplitFieldSeries.AllSeries;
            if (series != null && series.Count > 0)
            {

                float maxX = float.MinValue;
                float minX = float.MaxValue;
                float maxY = float.MinValue;
                float minY = float.MaxValue;
                // The size range starts at 1 for the maximum, so it never drops below 1, and at
                // float.MaxValue for the minimum, so the first row sets it.
                float maxSize = 1;
                float minSize = float.MaxValue;



                // The first X and Y measure fields in the session decide below how the row totals
                // are combined; indexing [0] needs at least one of each.
                MeasureField xMeasureField = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis)[0];
                MeasureField yMeasureField = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)[0];

                int valueCount = series[0].Values.Count;

                // xSum is declared outside the row loop, so it runs on from row to row: the boxes
                // are laid end to end, and the running total is the right edge of each row's boxes.
                float xSum = 0;

                for (int j = 0; j < valueCount; j++)
                {
                    float ySum = 0f;
                    float size = 0;

                    // These per-row counts of non-NaN X and Y values are the divisors for Average
                    // mode.
                    float currentXSum = 0;
                    float currentYSum = 0f;


                    for (int i = 0; i < series.Count; i++)
                    {
                        ChartEntity value;

                        if (ch.SplitFieldSeries.SplitField.Empty)
                        {
                            value = new ChartEntity(ch.SplitFieldSeries, series[i], j, series[i].Caption);
                        }
                        else
                        {
                            value = new ChartEntity(ch.SplitFieldSeries, series[i], j, series[i].Caption);
                        }

                        ch.ChartEntities.Add(value);

                        List<float> xValues = series[i].Values.Get(MeasureFieldCategories.XAxis);
                        List<float> yValues = series[i].Values.Get(MeasureFieldCategories.YAxis);
                        List<float> sizeValues = null;
                        if (series[i].Values.HasCategory(MeasureFieldCategories.Size)) sizeValues = series[i].Values.Get(MeasureFieldCategories.Size);

                        // The length checks skip a series whose X or Y list is shorter at this
                        // index; sizes are checked only for null and NaN.
                        if (j < xValues.Count && !float.IsNaN(xValues[j]))
                        {
                            xSum += xValues[j];
                            currentXSum++;
                        }

                        if (j < yValues.Count && !float.IsNaN(yValues[j]))
                        {
                            ySum += yValues[j];
                            currentYSum++;
                        }

                        if (sizeValues != null && !float.IsNaN(sizeValues[j]))
                        {
                            size += sizeValues[j];
                        }

                    }



                    // In Average mode the running xSum is divided by this row's X count, and the
                    // quotient carries into the next row: rows with X values 4 and 6, then 2, give
                    // 10 / 2 = 5, then (5 + 2) / 1 = 7. A count of 0 sets the sum to 0.
                    switch (xMeasureField.Calculations.CompositionMode)
                    {
                        case ItemCompositionMode.Average:
                            xSum = (currentXSum == 0) ? 0 : xSum / currentXSum;
                            break;
                        case ItemCompositionMode.TotalSum:
                            // TotalSum mode keeps the running sum of the non-NaN values.
                            break;
                        default:
                            break;
                    }

                    // ySum restarts every row, so Average here is the plain mean of the row's Y
                    // values: 2 and 4 give 3.
                    switch (yMeasureField.Calculations.CompositionMode)
                    {
                        case ItemCompositionMode.Average:
                            ySum = (currentYSum == 0) ? 0 : ySum / currentYSum;
                            break;
                        case ItemCompositionMode.TotalSum:
                            break;
                        default:
                            break;
                    }


                    // The ranges follow the combined row values computed above, not the single
                    // series values.
                    maxX = Math.Max(maxX, xSum);
                    minX = Math.Min(minX, xSum);
                    maxY = Math.Max(maxY, ySum);
                    minY = Math.Min(minY, ySum);
                    maxSize = Math.Max(maxSize, size);
                    minSize = Math.Min(minSize, size);
                }


                // Pads the axis range by 5 % on each side, e.g. 100 becomes 105 and 10 becomes
                // 9.5. This widens the range for positive and negative values alike.
                maxX = maxX + Math.Abs(maxX) * 0.05f;
                maxY = maxY + Math.Abs(maxY) * 0.05f;

                minX = minX - Math.Abs(minX) * 0.05f;
                minY = minY - Math.Abs(minY) * 0.05f;

                ch.ChartConfiguration.YAxis.MaxDataValue = maxY;
                ch.ChartConfiguration.YAxis.MinDataValue = minY;


                ch.ChartConfiguration.XAxis.MaxDataValue = maxX;
                ch.ChartConfiguration.XAxis.MinDataValue = minX;

                 // PreDrawTransform divides each size by MaxPieSize to scale box heights.
                 ch.ChartConfiguration.MinPieSize = minSize;
                ch.ChartConfiguration.MaxPieSize = maxSize;




            }



            return offset;
        }



        /// <summary>
        /// The entities walked here are the ones VisualizeSeries added, so that call has to come
        /// first; m maps data to drawing coordinates.
        /// </summary>
        public override void PreDrawTransform(ChartHolder ch, SplitFieldSeries splitFieldSeries, System.Drawing.Drawing2D.Matrix m, ChartConfiguration chartConfiguration)
        {
            List<Series> series = null;

            if (ch.SplitFieldSeries != null)
                series = ch.SplitFieldSeries.AllSeries;

            if (series != null && series.Count > 0)
            {
                MeasureField xMeasureField = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis)[0];
                MeasureField yMeasureField = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)[0];


                int valueCount = series[0].Values.Count;
              
                // Two points hold a box's left and right edges at the same Y, so one transform
                // gives both.
                PointF[] points = new PointF[2];

                float[]
                    sizeSums = new float[valueCount],
                    xSums = new float[valueCount],
                    ySums = new float[valueCount];
                int[]
                    xCounters = new int[valueCount],
                    yCounters = new int[valueCount];

                float[] tempBoxSums = new float[valueCount];

               


                // NaN X values are left out of the per-index sums, so the start positions built
                // from them below stay numeric when values are missing.
                for (int i = 0; i < series.Count; i++)
                {
                    List<float> xValues = series[i].Values.Get(MeasureFieldCategories.XAxis);
                    List<float> yValues = series[i].Values.Get(MeasureFieldCategories.YAxis);
                    List<float> sizeValues = null;
                    if (series[i].Values.HasCategory(MeasureFieldCategories.Size)) sizeValues = series[i].Values.Get(MeasureFieldCategories.Size);

                    for (int j = 0; j < xValues.Count; j++)
                    {
                        

                        if (!float.IsNaN(xValues[j]))
                        {
                            xSums[j] += xValues[j];
                            xCounters[j]++;
                        }                           

                        if (!float.IsNaN(yValues[j]))
                        {
                            ySums[j] += yValues[j];
                            yCounters[j]++;
                        }
                        if (sizeValues != null && !float.IsNaN(sizeValues[j]))
                        {
                            sizeSums[j] += sizeValues[j];
                        }

                    }
                }


                // auto compute positions

                for (int i = 1; i < tempBoxSums.Length; i++)
                {
                    // tempBoxSums[i] becomes the X start of index i, the sum of all earlier
                    // indexes' X totals: X totals 3, 5 and 2 give starts 0, 3 and 8.
                    tempBoxSums[i] += tempBoxSums[i - 1] + xSums[i - 1];
                }

                // Entities are walked in the order VisualizeSeries added them, so the series at
                // one index are laid side by side in series order.
                foreach (ChartEntity ce in ch.ChartEntities)
                {

                    // Each DrawPath is created once and then reset on every call, so repeated
                    // calls do not pile up rectangles.
                    if (ce.DrawPath == null)
                    {
                        ce.DrawPath = new GraphicsPath();
                    }
                    else
                    {
                        ce.DrawPath.Reset();
                    }

                   
                    List<float> xValues = ce.Series.Values.Get(MeasureFieldCategories.XAxis);
                    List<float> yValues = ce.Series.Values.Get(MeasureFieldCategories.YAxis);
                    List<float> sizeValues = null;
                    if (ce.Series.Values.HasCategory(MeasureFieldCategories.Size)) sizeValues = ce.Series.Values.Get(MeasureFieldCategories.Size);


                    float y = yValues[ce.ValueIndex];

                    float x = tempBoxSums[ce.ValueIndex];

                    // The X value is used as the box's width, not as its position.
                    float size = xValues[ce.ValueIndex];

                    // If Y, the start or the width is NaN, no box is drawn and the start is not
                    // advanced, so the next series at this index takes its place.
                    if(!float.IsNaN(y)&&!float.IsNaN(x)&&!float.IsNaN(size))
                    {
                        // The start moves on by this box's width: with an index start of 3 and
                        // widths 2 and 1, the boxes span 3..5 and 5..6.
                        tempBoxSums[ce.ValueIndex] += size;
                        
                        points[0].X = x;
                        points[0].Y = y;
                        points[1].X = x + size;
                        points[1].Y = y;

                        // After the transform, only the two X values and the first point's Y are
                        // used.
                        m.TransformPoints(points);
                      

                        float r;

                        

                        // The height ratio is this value over the largest per-row size total: 4
                        // out of 8 gives 0.5. Without a Size category it is fixed at 0.2.
                        if (sizeValues != null)
                        {
                            r = (sizeValues[ce.ValueIndex] / ch.ChartConfiguration.MaxPieSize);
                        }
                        else
                        {
                            r = 0.2f;
                        }

                        // The height is added after the transform, so ratio times BubbleScale is
                        // in drawing units and is not scaled by m.
                        float targetSize = (r * ch.ChartConfiguration.BubbleScale);

                        // The rectangle is centred vertically on the transformed Y, and its width
                        // is the transformed distance between the two edges.
                        RectangleF rect = new RectangleF(points[0].X, points[0].Y-targetSize/2, points[1].X-points[0].X, targetSize);

                        ce.DrawPath.AddRectangle(rect);

                    }

                }
            }
        }
    }
}
