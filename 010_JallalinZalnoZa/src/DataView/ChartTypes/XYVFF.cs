/*
 * Places one small pie per value index on a grid. Its centre sits at the sum of all series' X
 * values at that index on a data X axis, and at the index itself on a text-list Y axis; each
 * series adds one slice. VisualizeSeries sets the axis ranges and the pie size range, and adds one
 * entity per index and series, ordered by index. PreDrawTransform then receives the matrix into
 * drawing space and builds each entity's DrawPath. It relies on that order to reuse one centre per
 * index and to chain the slice angles around each pie.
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
    /// <summary>
    /// Pie dots on an X/Y grid: one pie per value index, with slices from each series, centred on
    /// the summed X value and on the value index's slot of the Y text list.
    /// </summary>
    class XYVFF: AbstractChartType
    {
        /// <summary>
        /// Only the X measure is requested, together with NotUsed, which is why Y and Size are read
        /// only where a series has those categories.
        /// </summary>
        public override MeasureFieldCategories MeasureFieldCategories
        {
            get
            {
                return MeasureFieldCategories.XAxis | MeasureFieldCategories.NotUsed;
            }
        }
		public override SplitFieldCategories SplitFieldCategories
		{
			get
			{
				return SplitFieldCategories.Filters | SplitFieldCategories.Point | SplitFieldCategories.PointSplit;
			}
		}



		public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.UseDataValues = false;
            // The Y axis lists value indexes as text, while X is a data axis for the summed X
            // values.
            cc.YAxis.Type = AxisType.TextList;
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

        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            base.VisualizeSeries(ch, offset);
            List<Series> series = null;
            if (ch.SplitFieldSeries != null) series = ch.SplitFieldSeries.AllSeries;
            if (series != null && series.Count > 0)
            {

                // max starts at float.MinValue so the first sum sets it. min starts at
                // float.MaxValue only under logarithmic zoom on a non-logarithmic axis or with
                // logarithmic axes off; otherwise it starts at 0, which keeps zero inside the X
                // range.
                float max = float.MinValue;
                float min = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0;
                // The dot size range starts at 1 and 0, so the maximum is never below 1 and the
                // minimum never above 0.
                float maxDotSize = 1;
                float minDotSize = 0;            
            
                int valueCount = series[0].Values.Count;

                for (int i = 0; i < valueCount; i++)
                {
                    float xSum = 0;
                    float sizeSum = 0;

                    for (int j = 0; j < series.Count; j++)
                    {
                        List<float> xValues = series[j].Values.Get(MeasureFieldCategories.XAxis);
                        List<float> sizeValues = null;
                        if (series[j].Values.HasCategory(MeasureFieldCategories.Size)) sizeValues = series[j].Values.Get(MeasureFieldCategories.Size);
                        xSum += xValues[i];
                        if (sizeValues != null)
                        {
                            sizeSum += sizeValues[i];
                        }
                    }

                    // When no series gives a size at this index, the X sum stands in, so the size
                    // range still follows the data.
                    if (sizeSum == 0)
                    {
                        sizeSum = xSum;
                    }

                    max = Math.Max(max, xSum);
                    min = Math.Min(min, xSum);

                    maxDotSize = Math.Max(maxDotSize, sizeSum);
                    minDotSize = Math.Min(minDotSize, sizeSum);
                }

                // Both ends move outward by 5 % of their magnitude: a max of 200 becomes 210 and a
                // min of -40 becomes -42.
                max = max + Math.Abs(max) * 0.05f;
                min = min - Math.Abs(min) * 0.05f;


                // Entities are added index by index, with the series inside each index.
                // PreDrawTransform depends on this grouping to compute each pie centre once and to
                // chain the slices.
                for (int i = 0; i < valueCount; i++)
                {
                    for (int j = 0; j < series.Count; j++)
                    {
                        ChartEntity value;

                        if (ch.SplitFieldSeries.SplitField.Empty)
                        {
                            value = new ChartEntity(ch.SplitFieldSeries, series[j], i, series[j].Caption);
                        }
                        else
                        {
                            value = new ChartEntity(ch.SplitFieldSeries, series[j], i, series[j].Caption);
                        }

                        ch.ChartEntities.Add(value);
                    }
                }


                // The Y axis is a text list with one slot per value index.
                ch.ChartConfiguration.YAxis.MaxDataValue = valueCount - 1;
                ch.ChartConfiguration.YAxis.MinDataValue = 0;


                ch.ChartConfiguration.XAxis.MaxDataValue = max;
                ch.ChartConfiguration.XAxis.MinDataValue = min;

                // PreDrawTransform uses MaxPieSize minus MinPieSize as the divisor for size-driven
                // radii.
                ch.ChartConfiguration.MinPieSize = minDotSize;
                ch.ChartConfiguration.MaxPieSize = maxDotSize;




            }

            return offset;
        }

        /// <summary>
        /// m maps data coordinates to drawing coordinates. The entities walked here are the ones
        /// VisualizeSeries added, so that call has to come first.
        /// </summary>
        public override void PreDrawTransform(ChartHolder ch, SplitFieldSeries splitFieldSeries, System.Drawing.Drawing2D.Matrix m, ChartConfiguration chartConfiguration)
        {

			List<Series> series = null;

			if (ch.SplitFieldSeries != null)
				series = ch.SplitFieldSeries.AllSeries;

			if (series != null && series.Count > 0)
			{

				

				// One flag decides for the whole chart between fixed-radius and size-driven pies.
				// It is set as soon as any series has a positive size at any index.
				bool hasSizeSeries = false;


				int valueCount = series[0].Values.Count;

				int lastIndex = -1;

				// This one-element buffer is reused to transform each pie centre.
				PointF[] points = new PointF[1];

				float[] sizeSums = new float[valueCount];
				float[] xSums = new float[valueCount];
				float[] ySums = new float[valueCount];
				// offset holds each pie's running start angle. The first slice starts at 0 degrees
				// and each later slice starts where the previous one ended.
				float[] offset = new float[valueCount];

				for (int i = 0; i < series.Count; i++)
				{
					List<float> xValues = series[i].Values.Get(MeasureFieldCategories.XAxis);
					// The chart takes no Y measure, so Y values are read only where a series has them.
					List<float> yValues = series[i].Values.HasCategory(MeasureFieldCategories.YAxis) ? series[i].Values.Get(MeasureFieldCategories.YAxis) : null;
					// Size is only read when the series has that category, like the other charts.
					List<float> sizeValues = series[i].Values.HasCategory(MeasureFieldCategories.Size) ? series[i].Values.Get(MeasureFieldCategories.Size) : null;
					for (int j = 0; j < xValues.Count; j++)
					{
						xSums[j] += xValues[j];

						if (yValues != null) ySums[j] += yValues[j];

						if (sizeValues != null) sizeSums[j] += sizeValues[j];
						if (sizeValues != null && sizeValues[j] > 0) hasSizeSeries = true;
					}
				}

				





				// Each DrawPath is created once and then reset on every call, so repeated calls do
				// not pile shapes onto it.
				foreach (ChartEntity s in ch.ChartEntities)
				{

					if (s.DrawPath == null)
					{
						s.DrawPath = new GraphicsPath();
					}
					else
					{
						s.DrawPath.Reset();
					}


					
					List<float> xValues = s.Series.Values.Get(MeasureFieldCategories.XAxis);
					List<float> yValues = s.Series.Values.HasCategory(MeasureFieldCategories.YAxis) ? s.Series.Values.Get(MeasureFieldCategories.YAxis) : null;
					List<float> sizeValues = s.Series.Values.HasCategory(MeasureFieldCategories.Size) ? s.Series.Values.Get(MeasureFieldCategories.Size) : null;



					// The centre is transformed only when the value index changes, which works
					// because the entities arrive grouped by index.
					if (s.ValueIndex != lastIndex)
					{

                        // In data units the centre is the X sum at this index and the index itself
                        // as the Y slot.
                        PointF pInit = new PointF(xSums[s.ValueIndex], s.ValueIndex);

						points[0].X = pInit.X;
						points[0].Y = pInit.Y;
						m.TransformPoints(points);
						lastIndex = s.ValueIndex;
					}

					if (!hasSizeSeries)
					{
						float r =20;
						// The radius is applied after the transform, so 20 is in m's output units
						// rather than in data units. The angle is the series' share of X plus Y at
						// this index: X values 1 and 3 with no Y give 90 and 270 degrees.
						float targetAngle = 0f;

						// SMALLE SIZE VERSION
						targetAngle = 360 * ((xValues[s.ValueIndex] + (yValues != null ? yValues[s.ValueIndex] : 0)) / (xSums[s.ValueIndex] + ySums[s.ValueIndex]));

						// Zero, negative, NaN and infinite angles are skipped, for example when an
						// index's sums are zero; a skipped slice leaves no gap in the next slice's
						// start.
						if (targetAngle > 0 && !float.IsNaN(targetAngle) && r >= 0 && !float.IsInfinity(targetAngle))
						{
							// A slice that takes the whole 360 degrees is drawn as a full circle.
							if (targetAngle == 360f)
							{
								s.DrawPath.AddEllipse(points[0].X - r, points[0].Y - r, r * 2, r * 2);
							}
							else
							{
								s.DrawPath.AddPie(points[0].X - r, points[0].Y - r, r * 2, r * 2, offset[s.ValueIndex], targetAngle);





								offset[s.ValueIndex] += targetAngle;
							}
						}
					}
					else
					{
						// Here the angle is the series' share of the summed size at this index.
						float targetAngle = 360 * (sizeValues[s.ValueIndex] / sizeSums[s.ValueIndex]);

						// The radius grows with the square root of the size total relative to the
						// size range, so pie area grows in step with size. min(Height, Width) =
						// 200, a size sum of 5 and a range of 10 give sqrt(200 * 2 * 0.5) ≈ 14.1.
						float r = (float)(Math.Sqrt(Math.Min(chartConfiguration.YAxis.Height, chartConfiguration.XAxis.Width) * 2 * (sizeSums[s.ValueIndex] / (chartConfiguration.MaxPieSize - chartConfiguration.MinPieSize))));

						if (targetAngle > 0 && !float.IsNaN(targetAngle) && r >= 0 && !float.IsInfinity(targetAngle))
						{
							if (targetAngle == 360f)
							{
								s.DrawPath.AddEllipse(points[0].X - r, points[0].Y - r, r * 2, r * 2);
							}
							else
							{
								s.DrawPath.AddPie(points[0].X - r, points[0].Y - r, r * 2, r * 2, offset[s.ValueIndex], targetAngle);

								offset[s.ValueIndex] += targetAngle;
							}
						}
					}
					


				}
			}
        }
    }
}
