/*
 * Prepares a bubble chart in which each value index is drawn as a pie split by series.
 * VisualizeSeries adds one entity per (value index, series) pair, grouped by value index. For each
 * index it combines the series' X and Y values according to the composition mode of the first X
 * and Y measure fields. From these it sets padded axis ranges and the MinPieSize/MaxPieSize bounds
 * from the summed sizes. PreDrawTransform repeats the same combination, places one point per value
 * index through the matrix, and adds to each entity a pie slice sized by its share of that index's
 * total Size.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using WelleLia.CubeBrowser.Data;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using System.Drawing.Drawing2D;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    /// <summary>
    /// Represents an xy-chart, using X-axis, Y-axis, Size -measure field categories
    /// </summary>
    class XyChart : AbstractChartType
    {
        #region Public Properties

        /// <summary>
        /// X and Y give the bubble position, and the optional Size gives the pie slices and radius.
        /// </summary>
        public override MeasureFieldCategories MeasureFieldCategories
        {
            get
            {
                return MeasureFieldCategories.XAxis | MeasureFieldCategories.YAxis | MeasureFieldCategories.Size |
                       MeasureFieldCategories.NotUsed;
            }
        }

        public override SplitFieldCategories SplitFieldCategories
        {
            get
            {
                return SplitFieldCategories.Filters | SplitFieldCategories.Point | SplitFieldCategories.PointSplit;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// initializes a chart type
        /// </summary>
        /// <param name="cc"></param>
        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            
            cc.UseDataValues = false;
            // Both axes are made data axes without conditions, which overwrites earlier axis
            // drawing choices.
            cc.UseAlternateBitmapLogic = true;
            cc.YAxis.Type = AxisType.Data;
            cc.YAxis.UseInbetweenTickers = false;
            cc.YAxis.DrawAxis = true;
            cc.YAxis.DrawGridLines = true;
            cc.XAxis.Type = AxisType.Data;
            cc.XAxis.UseInbetweenTickers = false;
            cc.XAxis.DrawAxis = true;
            cc.XAxis.DrawGridLines = false;
            cc.ProptionalScale = false;
            cc.DrawFill = true;
        }

        /// <summary>
        /// visualizes series in given chart holder
        /// </summary>
        /// <param name="ch">Chart Holder</param>
        /// <param name="offset"></param>
        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            // The base is called for its side effects; its return value is ignored.
            base.VisualizeSeries(ch, offset);

            List<Series> ss = null;
            if (ch.SplitFieldSeries != null)
            {
                ss = ch.SplitFieldSeries.AllSeries;
            }

            if (ss != null && ss.Count > 0)
            {
                float maxX = float.MinValue;
                float minX = float.MaxValue;
                float maxY = float.MinValue;
                float minY = float.MaxValue;

                // maxSize starts at 1, so MaxPieSize, which PreDrawTransform divides by, is at
                // least 1.
                float maxSize = 1;
                float minSize = float.MaxValue;

                // Only the first measure field in each category decides how values from several
                // series are combined. Each category needs at least one field.
                MeasureField xMf = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis)[0];
                MeasureField yMf = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)[0];

                #region expanding series
                // The value count comes from the first series and drives the loop over all series.
                int len = ss[0].Values.Count;
                for (int j = 0; j < len; j++)
                {
                    // calculate values for each s:
                    float x = 0, y = 0, size = 0;
                    // These count the non-NaN values added to x and y, for use by the Average and
                    // Count modes.
                    float xCount = 0;
                    float yCount = 0;
                    for (int i = 0; i < ss.Count; i++)
                    {
                        // add new entity
                        ChartEntity ce;
                        // Entities are added value index first, then series. This keeps all
                        // entities of one index next to each other, which PreDrawTransform relies
                        // on to reuse a computed position.
                        if (ch.SplitFieldSeries.SplitField.Empty)
                        {
                            ce = new ChartEntity(ch.SplitFieldSeries, ss[i], j, ss[i].Caption);
                        }
                        else
                        {
                            ce = new ChartEntity(ch.SplitFieldSeries, ss[i], j, ss[i].Caption);
                        }
                        ch.ChartEntities.Add(ce);

                        List<float> xValueList = ss[i].Values.Get(MeasureFieldCategories.XAxis);
                        List<float> yValueList = ss[i].Values.Get(MeasureFieldCategories.YAxis);
                        List<float> sizeValueList = null;
                        // Size is optional. Without it, size stays 0 for every index.
                        if (ss[i].Values.HasCategory(MeasureFieldCategories.Size))
                        {
                            sizeValueList = ss[i].Values.Get(MeasureFieldCategories.Size);
                        }

                        if (j < xValueList.Count && !Single.IsNaN(xValueList[j]))
                        {
                            x += xValueList[j];
                            xCount++;
                        }
                        if (j < yValueList.Count && !Single.IsNaN(yValueList[j]))
                        {
                            y += yValueList[j];
                            yCount++;
                        }
                        // Sizes are always summed, whatever the composition mode.
                        if (sizeValueList != null && !Single.IsNaN(sizeValueList[j]))
                        {
                            size += sizeValueList[j];
                        }
                    }

                    // add composition objects
                    switch (xMf.Calculations.CompositionMode)
                    {
                        // Average divides the sum by the number of non-NaN values, giving 0 when
                        // there are none. Count uses that number itself. Any other mode keeps the
                        // plain sum. For example, x values 2, NaN and 4 give 3 for Average, 2 for
                        // Count, and 6 otherwise.
                        case ItemCompositionMode.Average:
                            x = xCount == 0 ? 0 : x / xCount;
                            break;
                        case ItemCompositionMode.Count:
                            x = xCount;
                            break;
                    }
                    switch (yMf.Calculations.CompositionMode)
                    {
                        case ItemCompositionMode.Average:
                            y = yCount == 0 ? 0 : y / yCount;
                            break;
                        case ItemCompositionMode.Count:
                            y = yCount;
                            break;
                    }
                    // The ranges are taken over the combined per-index values, not over each
                    // series' raw values.
                    maxY = Math.Max(maxY, y);
                    minY = Math.Min(minY, y);

                    maxX = Math.Max(maxX, x);
                    minX = Math.Min(minX, x);

                    maxSize = Math.Max(maxSize, size);
                    minSize = Math.Min(minSize, size);
                }
                #endregion

                // Pads the range by 5% on each side, e.g. 0..100 becomes 0..105; for negative
                // values the factors are swapped so the range still widens.
                maxX *= maxX >= 0 ? 1.05f : 0.95f;
                // For example, a maximum of -40 becomes -38 and a minimum of -100 becomes -105.
                maxY *= maxY >= 0 ? 1.05f : 0.95f;
                minX *= minX >= 0 ? 0.95f : 1.05f;
                minY *= minY >= 0 ? 0.95f : 1.05f;


                ch.ChartConfiguration.YAxis.MaxDataValue = maxY;
                ch.ChartConfiguration.YAxis.MinDataValue = minY;

                ch.ChartConfiguration.XAxis.MaxDataValue = maxX;
                ch.ChartConfiguration.XAxis.MinDataValue = minX;

                // MaxPieSize scales the bubble radius in PreDrawTransform.
                ch.ChartConfiguration.MinPieSize = minSize;
                ch.ChartConfiguration.MaxPieSize = maxSize;

            }
            return offset;
        }

        /// <summary>
        /// Relies on VisualizeSeries having filled ch.ChartEntities and set MaxPieSize first.
        /// </summary>
        public override void PreDrawTransform(ChartHolder ch, SplitFieldSeries splitFieldSeries, Matrix m, ChartConfiguration chartConfiguration)
        {
            List<Series> ss = null;

            if (ch.SplitFieldSeries != null)
            {
                ss = ch.SplitFieldSeries.AllSeries;
            }

            if (ss != null && ss.Count > 0)
            {

                MeasureField xMf = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.XAxis)[0];
                MeasureField yMf = ch.Session.GetMeasureFieldsByCategory(MeasureFieldCategories.YAxis)[0];

                int valueLen = ss[0].Values.Count;

                // valueI starts at -1, which no entity has, so the first entity always computes
                // its position. Later entities with the same index reuse ps[0].
                int valueI = -1;
                PointF[] ps = new PointF[1];
                // sums holds the total Size per value index. sizeSums holds the running start
                // angle, in degrees, of the next slice at each index, starting at 0.
                float[] sums = new float[valueLen];
                float[] xsums = new float[valueLen];
                int[] xcounts = new int[valueLen];
                float[] ysums = new float[valueLen];
                int[] ycounts = new int[valueLen];
                float[] sizeSums = new float[valueLen];

                // Adds up X, Y and Size across all series per value index. The results are the
                // same totals VisualizeSeries combined.
                for (int i = 0; i < ss.Count; i++)
                {
                    List<float> xValueList = ss[i].Values.Get(MeasureFieldCategories.XAxis);
                    List<float> yValueList = ss[i].Values.Get(MeasureFieldCategories.YAxis);
                    List<float> sizeValueList = ss[i].Values.HasCategory(MeasureFieldCategories.Size) ? ss[i].Values.Get(MeasureFieldCategories.Size) : null;

                    for (int j = 0; j < xValueList.Count; j++)
                    {
                        if (!Single.IsNaN(xValueList[j]))
                        {
                            xsums[j] += xValueList[j];
                            xcounts[j]++;
                        }
                        if (!Single.IsNaN(yValueList[j]))
                        {
                            ysums[j] += yValueList[j];
                            ycounts[j]++;
                        }

                        if (sizeValueList != null && !Single.IsNaN(sizeValueList[j]))
                        {
                            sums[j] += sizeValueList[j];

                        }
                    }
                }

                foreach (ChartEntity ce in ch.ChartEntities)
                {
                    if (ce.DrawPath == null)
                    {
                        ce.DrawPath = new GraphicsPath();
                    }
                    else
                    {
                        ce.DrawPath.Reset();
                    }


                    List<float> xValueList = ce.Series.Values.Get(MeasureFieldCategories.XAxis);
                    List<float> yValueList = ce.Series.Values.Get(MeasureFieldCategories.YAxis);

                    List<float> sizeValueList = ce.Series.Values.HasCategory(MeasureFieldCategories.Size) ? ce.Series.Values.Get(MeasureFieldCategories.Size) : null;

                    // The position is recomputed only when the value index changes. Because
                    // entities of one index are adjacent, each index is transformed once.
                    if (ce.ValueIndex != valueI)
                    {
                        // Without an Average or Count mode, the plain sum is the coordinate, as in
                        // VisualizeSeries.
                        float x = xsums[ce.ValueIndex];
                        switch (xMf.Calculations.CompositionMode)
                        {
                            case ItemCompositionMode.Average:
                                x = xcounts[ce.ValueIndex] == 0 ? 0 : xsums[ce.ValueIndex] / xcounts[ce.ValueIndex];
                                break;
                            case ItemCompositionMode.Count:
                                x = xcounts[ce.ValueIndex];
                                break;
                            default:
                                break;
                        }

                        float y = ysums[ce.ValueIndex];
                        switch (yMf.Calculations.CompositionMode)
                        {
                            case ItemCompositionMode.Average:
                                y = ycounts[ce.ValueIndex] == 0 ? 0 : ysums[ce.ValueIndex] / ycounts[ce.ValueIndex];
                                break;
                            case ItemCompositionMode.Count:
                                y = ycounts[ce.ValueIndex];
                                break;
                            default:
                                break;
                        }

                        ps[0].X = x;
                        ps[0].Y = y;

                        // Converts the combined data point to drawing coordinates.
                        m.TransformPoints(ps);

                        valueI = ce.ValueIndex;
                    }

                    // Without a Size measure, the entity keeps an empty path.
                    if (sizeValueList == null)
                        continue;
                    // The slice angle is the series' share of the index total. For example, sizes
                    // 1 and 3 give a total of 4, so the angles are 90 and 270.
                    float angle = 360 * (sizeValueList[ce.ValueIndex] / sums[ce.ValueIndex]);
                    // The radius grows with the square root of the total, so the bubble area
                    // tracks the size. It is then squared-scaled by BubbleScale. For example, a
                    // total of 25, MaxPieSize 100, a smaller axis side of 400 and BubbleScale 100
                    // give sqrt(0.25) × 400 / 20 × 1 = 10.
                    float radius = (float)Math.Sqrt(sums[ce.ValueIndex] / chartConfiguration.MaxPieSize) * (float)Math.Min(chartConfiguration.YAxis.Height, chartConfiguration.XAxis.Width) / 20;
                    radius *= (float)Math.Pow(ch.ChartConfiguration.BubbleScale / 100f, 2);

                    // Zero or negative shares, NaN from a zero total (0/0) and infinite angles add
                    // no shape.
                    if (angle <= 0 || Single.IsNaN(angle) || radius < 0 || Single.IsInfinity(angle) == true)
                        continue;


                    // A series that holds the whole total is drawn as a full circle rather than a
                    // pie slice.
                    if (angle == 360)
                    {
                        ce.DrawPath.AddEllipse(ps[0].X - radius, ps[0].Y - radius, radius * 2, radius * 2);

                    }
                    else
                    {
                        // The slice starts where the previous slice at this index ended, and the
                        // start is then advanced. With angles 90 and 270, the first slice covers 0
                        // to 90 degrees and the second 90 to 360.
                        ce.DrawPath.AddPie(ps[0].X - radius, ps[0].Y - radius, radius * 2, radius * 2, sizeSums[ce.ValueIndex], angle);
                        sizeSums[ce.ValueIndex] += angle;
                    }

                }
            }
        }
        #endregion
    }
}
