/*
 * Turns each split series' GantBase/GantSize value pairs into vertical column rectangles, one
 * column per value index. Each drawn column becomes a ChartEntity holding the rectangle in its
 * Path. VisualizeSeries tracks the lowest and highest column ends and uses them for the Y axis
 * data range. The X axis range covers the column indices.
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
    /// Represents a column gant chart, using Gant Base, Gant Size -measure field categories
    /// </summary>
    class ColumnGant : AbstractChartType
    {
        #region Public Properties

        /// <summary>
        /// Combined flags for the measure categories used: a start value and a length per column.
        /// </summary>
        public override MeasureFieldCategories MeasureFieldCategories
        {
            get
            {
                return MeasureFieldCategories.GantBase |
                       MeasureFieldCategories.GantSize |
                       MeasureFieldCategories.NotUsed;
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

            // The Y axis is the data axis and the X axis a text list, with in-between tickers so
            // each column sits between ticks.
            cc.UseDataValues = false;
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

        /// <summary>
        /// visualizes series in given chart holder
        /// </summary>
        /// <param name="ch">Chart Holder</param>
        /// <param name="offset">offset</param>
        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            // The base is called for its side effects; its return value is ignored, and offset is
            // returned as given.
            base.VisualizeSeries(ch, offset);

            List<Series> ss = null;

            if (ch.SplitFieldSeries != null)
            {
                ss = ch.SplitFieldSeries.AllSeries;
            }

            if (ss != null && ss.Count > 0)
            {
                // The value count is taken once from the first series' GantBase list and used for
                // every series. Each series' base and size lists must therefore have at least that
                // many entries.
                int valueCount = ss[0].Values.Get(MeasureFieldCategories.GantBase).Count;
                // max starts at 0, so the Y maximum is never below 0. min starts at float.MaxValue
                // and is replaced by the first drawn column.
                float max = 0;
                float min = float.MaxValue;
                for (int i = 0; i < ss.Count; i++)
                {
                    List<float> baseList = ss[i].Values.Get(MeasureFieldCategories.GantBase);
                    List<float> sizeList = ss[i].Values.Get(MeasureFieldCategories.GantSize);

                    #region expanding series
                    for (int j = 0; j < valueCount; j++)
                    {
                        float baseValue = baseList[j];
                        float sizeValue = sizeList[j];

                        // A NaN or zero size draws nothing. Unlike BarGant, the entity is only
                        // created after this check.
                        if (!Single.IsNaN(sizeValue) && sizeValue != 0)
                        {
                            if (Single.IsNaN(baseValue))
                            {
                                baseValue = 0f;
                            }
                            // A negative length is turned into the same span with a positive
                            // height. For example, base 10 and size -4 become base 6 and size 4,
                            // which covers 6 to 10.
                            if (sizeValue < 0)
                            {
                                baseValue = baseValue + sizeValue;
                                sizeValue = Math.Abs(sizeValue);
                            }

                            // The column is centred on index j with width 1-Gap. For example, with
                            // Gap 0.3 it covers j-0.35 to j+0.35 horizontally, and base to
                            // base+size vertically.
                            RectangleF r = new RectangleF(j - (1 - ch.ChartConfiguration.Gap) / 2,
                                                          baseValue,
                                                          1 - ch.ChartConfiguration.Gap,
                                                          sizeValue);

                            ChartEntity ce = new ChartEntity(ch.SplitFieldSeries, ss[i], j, ss[i].Caption);

                            ce.Path.AddRectangle(r);

                            ch.ChartEntities.Add(ce);

                            // Both column ends update min and max. With no drawn columns, min
                            // stays float.MaxValue.
                            min = Math.Min(min, baseValue);
                            min = Math.Min(min, baseValue + sizeValue);

                            max = Math.Max(max, baseValue);
                            max = Math.Max(max, baseValue + sizeValue);
                        }
                    }
                    #endregion
                }
                ch.ChartConfiguration.YAxis.MaxDataValue = max;
                ch.ChartConfiguration.YAxis.MinDataValue = min;

                // The X range runs over the column indices 0 to valueCount-1.
                ch.ChartConfiguration.XAxis.MaxDataValue = valueCount - 1;
                ch.ChartConfiguration.XAxis.MinDataValue = 0f;
            }
            return offset;
        }
        #endregion
    }
}
