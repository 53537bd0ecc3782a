/*
 * Turns each split series' GantBase/GantSize value pairs into horizontal bar rectangles, one row
 * per value index. Each non-empty bar becomes a ChartEntity that holds the rectangle in its Path.
 * While building the bars, VisualizeSeries tracks the lowest and highest bar ends and uses them
 * for the X axis data range. The Y axis range covers the row indices.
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
    /// Represents a bar gant chart, using Gant Base, Gant Size -measure field categories
    /// </summary>
    class BarGant : AbstractChartType
    {
        #region Public Properties

        /// <summary>
        /// Combined flags for the measure categories this chart uses: a start value and a length
        /// per bar.
        /// </summary>
        public override MeasureFieldCategories MeasureFieldCategories
        {
            get
            {
                return MeasureFieldCategories.GantBase | MeasureFieldCategories.GantSize | MeasureFieldCategories.NotUsed;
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

            // The X axis is the data axis and the Y axis a text list, which is the reverse of
            // ColumnGant.
            cc.UseDataValues = false;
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

        /// <summary>
        /// visualizes series in given chart holder
        /// </summary>
        /// <param name="ch">Chart Holder</param>
        /// <param name="offset">offset</param>
        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            // The base is called for its side effects; its return value is discarded, and offset
            // is returned unchanged.
            base.VisualizeSeries(ch, offset);

            List<Series> ss = null;
            if (ch.SplitFieldSeries != null)
            {
                ss = ch.SplitFieldSeries.AllSeries;
            }

            if (ss != null && ss.Count > 0)
            {
                // max starts at 0, so the X axis maximum is never below 0, even when every bar
                // lies in negative values. min starts at float.MaxValue, so the first drawn bar
                // sets it.
                float max = 0;
                float min = float.MaxValue;
                for (int i = 0; i < ss.Count; i++)
                {
                    Series s = ss[i];

                    List<float> baseList = s.Values.Get(MeasureFieldCategories.GantBase);
                    List<float> sizeList = s.Values.Get(MeasureFieldCategories.GantSize);
                    #region expanding series
                    // Loops over the size list and indexes baseList with the same j, so the base
                    // list must be at least as long.
                    for (int j = 0; j < sizeList.Count; j++)
                    {
                        // An entity is made for every value, but it is only added to ChartEntities
                        // if a bar is actually drawn.
                        ChartEntity ce = new ChartEntity(ch.SplitFieldSeries, s, j, s.Caption);
                        float baseValue = baseList[j];
                        float sizeValue = sizeList[j];

                        // A NaN or zero size means no bar and no entity for this value.
                        if (!Single.IsNaN(sizeValue) && sizeValue != 0)
                        {
                            // A missing (NaN) start is treated as 0.
                            if (Single.IsNaN(baseValue))
                            {
                                baseValue = 0f;
                            }
                            // A negative length is flipped into a positive width over the same
                            // span. For example, base 5 and size -3 become base 2 and size 3,
                            // which covers 2 to 5.
                            if (sizeValue < 0)
                            {
                                baseValue = baseValue + sizeValue;
                                sizeValue = Math.Abs(sizeValue);
                            }

                            // The bar spans base to base+size on X. It is centred on row j with
                            // height 1-Gap. For example, with Gap 0.2 the height is 0.8 and y is
                            // j-0.4, so the bar covers j-0.4 to j+0.4.
                            RectangleF r = new RectangleF(baseValue, (j) - (1 - ch.ChartConfiguration.Gap) / 2, sizeValue, 1 - ch.ChartConfiguration.Gap);

                            ce.Path.AddRectangle(r);

                            // Both ends of the bar feed min and max. If no bar is drawn at all,
                            // min stays float.MaxValue.
                            min = Math.Min(min, baseValue);
                            min = Math.Min(min, baseValue + sizeValue);

                            max = Math.Max(max, baseValue);
                            max = Math.Max(max, baseValue + sizeValue);

                            ch.ChartEntities.Add(ce);
                        }
                    }
                    #endregion
                }
                ch.ChartConfiguration.XAxis.MaxDataValue = max;
                ch.ChartConfiguration.XAxis.MinDataValue = min;

                // Rows run from 0 to the first series' value count minus one.
                ch.ChartConfiguration.YAxis.MaxDataValue = ss[0].Values.Count - 1;
                ch.ChartConfiguration.YAxis.MinDataValue = 0f;
            }
            return offset;
        }
        #endregion
    }
}
