/*
 * Prepares a scatter chart in two phases that share ch.ChartEntities. VisualizeSeries scans every
 * series' XAxis and YAxis values to set padded axis ranges. It also adds one entity per series
 * that covers all of that series' points. PreDrawTransform then rebuilds each entity's DrawPath
 * from its series' non-NaN points, transformed by the given matrix. It also records which value
 * index each path point came from.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Controls.TabElements;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    /// <summary>
    /// Represents a scatter chart, using X-axis, Y-axis -measure field categories
    /// </summary>
    class Scatter : AbstractChartType
    {
        #region Public Properties

        /// <summary>
        /// Each point needs one X and one Y measure.
        /// </summary>
        public override MeasureFieldCategories MeasureFieldCategories
        {
            get
            {
                return MeasureFieldCategories.XAxis | MeasureFieldCategories.YAxis | MeasureFieldCategories.NotUsed;
            }
        }

        /// <summary>
        /// Point-related split categories are accepted alongside filters.
        /// </summary>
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
            // Both axes are set to data axes without conditions, so any earlier DrawAxis or
            // DrawGridLines choices are overwritten.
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
        /// <param name="offset">offset</param>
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
                // The maxima start at float.MinValue, so the first non-NaN value replaces them.
                float maxX = float.MinValue;
                float maxY = float.MinValue;

                // With LogarithmicAxisZoom on, and unless both IsLogarithmic and LogarithmicAxises
                // are set, the minima start at float.MaxValue and follow the data. Otherwise they
                // start at 0, so the range always includes 0. For example, X data from 10 to 50
                // gives a minimum of 10 in the first case and 0 in the second.
                float minX = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0;
                float minY = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0;

                // The count comes from the first series. Every series' X and Y lists must have at
                // least this many entries.
                int valueCount = ss[0].Values.Count;

                for (int i = 0; i < valueCount; i++)
                {
                    float x;
                    float y;

                    for (int j = 0; j < ss.Count; j++)
                    {
                        List<float> xValueList = ss[j].Values.Get(MeasureFieldCategories.XAxis);
                        List<float> yValueList = ss[j].Values.Get(MeasureFieldCategories.YAxis);

                        x = xValueList[i];
                        y = yValueList[i];

                        // NaN coordinates are left out of the ranges, independently for X and Y.
                        if (!Single.IsNaN(x))
                        {
                            maxX = Math.Max(maxX, x);
                            minX = Math.Min(minX, x);
                        }
                        if (!Single.IsNaN(y))
                        {
                            maxY = Math.Max(maxY, y);
                            minY = Math.Min(minY, y);
                        }
                    }
                }

                // Pads the range outward by 5% of each bound's magnitude.
                maxX += Math.Abs(maxX) * 0.05f;
                // For example, Y data from -20 to 80 becomes -21 to 84.
                maxY += Math.Abs(maxY) * 0.05f;
                minX -= Math.Abs(minX) * 0.05f;
                minY -= Math.Abs(minY) * 0.05f;

                // One entity per series with value index -1. PreDrawTransform gives each of these
                // entities a path covering all of its series' points.
                for (int i = 0; i < ss.Count; i++)
                {
                    ChartEntity ce;
                    if (ch.SplitFieldSeries.SplitField.Empty)
                    {
                        ce = new ChartEntity(ch.SplitFieldSeries, ss[i], -1, ss[i].Caption);
                    }
                    else
                    {
                        ce = new ChartEntity(ch.SplitFieldSeries, ss[i], -1, ss[i].Caption);
                    }
                    ch.ChartEntities.Add(ce);
                }

                ch.ChartConfiguration.YAxis.MaxDataValue = maxY;
                ch.ChartConfiguration.YAxis.MinDataValue = minY;

                ch.ChartConfiguration.XAxis.MaxDataValue = maxX;
                ch.ChartConfiguration.XAxis.MinDataValue = minX;

            }
            return offset;
        }

        /// <summary>
        /// Must run after VisualizeSeries, because it only rebuilds entities already in
        /// ch.ChartEntities. The splitFieldSeries and chartConfiguration parameters are not read
        /// here; the data comes from ch.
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
                int valueCount = ss[0].Values.Count;

                foreach (ChartEntity ce in ch.ChartEntities)
                {
                    // An existing path is reset and reused. If the entity has at least one valid
                    // point, that path is replaced further down.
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

                    List<int> indexQuarivio = new List<int>();
                    List<byte> pointTypes = new List<byte>();
                    List<PointF> ps = new List<PointF>();
                    // Iterates to the first series' value count for every entity's series.
                    for (int i = 0; i < valueCount; i++)
                    {
                        if (!Single.IsNaN(xValueList[i]) &&
                            !Single.IsNaN(yValueList[i]))
                        {
                            // A point is kept only when both coordinates are numbers. For example,
                            // values (1,NaN), (2,3), (4,5) give two points with types [0,1] and
                            // indexQuarivio [1,2].
                            ps.Add(new PointF(xValueList[i], yValueList[i]));

                            // Path type 0 starts a figure and 1 draws a line; the first kept point
                            // starts the figure.
                            if (pointTypes.Count == 0)
                            {
                                pointTypes.Add(0);
                            }
                            else
                            {
                                pointTypes.Add(1);
                            }
                            // indexQuarivio maps each kept path point back to its original value
                            // index, since NaN points are dropped.
                            indexQuarivio.Add(i);
                        }
                    }
                    // If every point has a NaN coordinate, DrawPath stays empty and IndexQuarivio
                    // keeps its previous value.
                    if (ps.Count > 0)
                    {
                        PointF[] pArr = ps.ToArray();
                        // Maps the data coordinates to drawing coordinates in place before the
                        // path is built from them.
                        m.TransformPoints(pArr);

                        ce.DrawPath = new GraphicsPath(pArr, pointTypes.ToArray());
                        ce.IndexQuarivio = indexQuarivio.ToArray();
                    }
                }
            }
        }
        #endregion
    }
}
