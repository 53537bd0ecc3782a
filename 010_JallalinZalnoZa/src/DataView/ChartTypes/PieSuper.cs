/*
 * Draws a ring pie: each value index is one concentric ring and each series is one slice of it.
 * VisualizeSeries first sizes the rings, giving each ring a width in proportion to the absolute
 * total of its values. It then splits each ring into slices by each series' share of that ring's
 * absolute sum. Both axes are fixed to -1..1 and hidden, so the paths are built directly in those
 * unit coordinates around the origin.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using Jallalin.ZalnoZa.Controls.TabElements;
using System.Drawing.Drawing2D;
using WelleLia.CubeBrowser.Data;
using Jallalin.ZalnoZa.DataView.Drawing;
namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    class PieSuper : AbstractChartType
    {
        /// <summary>
        /// Fixing both axes to -1..1 with no axis or grid lines gives the unit square the rings are
        /// drawn in, and value labels are shown as percentages.
        /// </summary>
        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.YAxis.Type = AxisType.Pie;
            cc.YAxis.MaxDataValue = 1;
            cc.YAxis.MinDataValue = -1;
            cc.YAxis.UseInbetweenTickers = false;
            cc.YAxis.DrawAxis = false;
            cc.YAxis.DrawGridLines = false;
            cc.ValueLabelformatPercent = true;
            cc.XAxis.Type = AxisType.Pie;
            cc.XAxis.MaxDataValue = 1;
            cc.XAxis.MinDataValue = -1;
            cc.XAxis.UseInbetweenTickers = false;
            cc.XAxis.DrawAxis = false;
            cc.XAxis.DrawGridLines = false;
            cc.DrawFill = true;
            cc.ProptionalScale = true;
        }


        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            base.VisualizeSeries(ch, offset);

            List<Series> series = null;
            if (ch.SplitFieldSeries != null)
                series = ch.SplitFieldSeries.AllSeries;


            float pieChartGapSize = ch.ChartConfiguration.PieChartGapSize;
            if (series != null && series.Count > 0)
            {




                // The ring count comes from the first series, and every series is indexed with it.
                int valueCount = series[0].Values.Count;

                float sum = 0;

                float[] ringsum = new float[valueCount];
                float[] offsets = new float[valueCount];



                // NaN entries are left out of the ring totals.
                foreach (Series s in series)
                {
                    for (int i = 0; i < valueCount; i++)
                    {
                        if (!float.IsNaN(s.Values[i]))
                        {
                            ringsum[i] += s.Values[i];
                        }
                    }
                }


                // Absolute totals are summed, so negative rings take up space just as positive
                // ones do.
                foreach (float r in ringsum)
                    sum += Math.Abs(r);

                // offsets[i] is the outer radius of ring i: the running share of all earlier
                // rings, scaled so the outermost ring ends at 0.95. Ring totals 1 and 3 give a sum
                // of 4 and radii 0.2375 and 0.95.
                for (int i = 0; i < valueCount; i++)
                {
                    if (i > 0)
                    {
                        offsets[i] = offsets[i - 1] + Math.Abs(ringsum[i]) / sum * (0.95f);
                    }
                    else
                    {
                        offsets[i] = Math.Abs(ringsum[i]) / sum * (0.95f);
                    }

                }


                float targetStart;
                // Up, Left and Down start at 90, 180 and 270 degrees; any other setting starts at
                // 0.
                switch (ch.ChartConfiguration.PieChartStart)
                {
                    case PieStartType.Up:
                        targetStart = 90;
                        break;
                    case PieStartType.Left:
                        targetStart = 180;
                        break;
                    case PieStartType.Down:
                        targetStart = 270;
                        break;
                    default: targetStart = 0;
                        break;
                }
               


                // Rings are walked from the outermost to the innermost, so their entities are
                // added in that order.
                for (int i = valueCount - 1; i >= 0; i--)
                {
                    float posSum = 0;
                    foreach (Series s in series)
                    {
                        if (!float.IsNaN(s.Values[i]))
                        {
                            posSum += Math.Abs(s.Values[i]);
                        }
                    }

                    // When a ring's values are all zero or NaN, the divisor becomes 1 to avoid
                    // dividing by zero; every slice angle is then 0 and no geometry is drawn.
                    if (posSum == 0)
                    {
                        posSum = 1;
                    }

                    // Each ring restarts at the configured angle, so the first slices of all rings
                    // begin on the same line.
                    float start = targetStart;

                    foreach (Series s in series)
                    {
                        if (!float.IsNaN(s.Values[i]))
                        {
                            ChartEntity ce = new ChartEntity(ch.SplitFieldSeries, s, -1, s.Caption);

                            // A slice's angle is its absolute share of the ring: values 1 and -3
                            // give 90 and 270 degrees.
                            float targetAngle = (Math.Abs(s.Values[i]) / (posSum)) * 360;

                            // With dynamic start the first slice is centred on the start line, so
                            // a 90 degree slice begins at -45. This only fires while start equals
                            // 0, which happens for the first slice of each ring when the
                            // configured start is 0.
                            if (ch.ChartConfiguration.PieChartDynamicStart && start == 0)
                            {
                                start = -(targetAngle/2);
                            }

                            // Zero-angle slices, and rings whose outer radius is practically zero,
                            // get no geometry, but an entity is still added for them below.
                            if (targetAngle > 0 && offsets[i] > 0.0000001f)
                            {

                                float startAngle, sweepAngle;

                                // The flag only chooses the sign of the sweep. Since start
                                // advances by the signed sweep, the slices follow each other in
                                // that direction.
                                if (ch.ChartConfiguration.PieChartCounterClockwise)
                                {
                                    startAngle = start;
                                    sweepAngle = targetAngle;
                                }
                                else
                                {
                                    startAngle = start;
                                    sweepAngle = -targetAngle;
                                }


                                // Rings after the first are bands: the outer arc is drawn forward,
                                // then the inner arc backward from the slice's end, enclosing the
                                // area between radii offsets[i-1] and offsets[i]. No band is drawn
                                // when the inner radius is practically zero.
                                if (i > 0)
                                {
                                    if (offsets[i - 1] > 0.0000001f)
                                    {
                                        

                                        ce.Path.AddArc(offsets[i] * -1, offsets[i] * -1, offsets[i] * 2, offsets[i] * 2, startAngle, sweepAngle);
                                        // With gaps on, PieChartGapSize is added to the inner
                                        // radius, which narrows the band and leaves a space next
                                        // to the ring inside it.
                                        if (ch.ChartConfiguration.PieChartUseGap)
                                        {
                                            ce.Path.AddArc((offsets[i - 1] + pieChartGapSize) * -1, (offsets[i - 1] + pieChartGapSize) * -1, (offsets[i - 1] + pieChartGapSize) * 2, (offsets[i - 1] + pieChartGapSize) * 2, startAngle + sweepAngle, -sweepAngle);
                                        }
                                        else
                                        {
                                            ce.Path.AddArc(offsets[i - 1] * -1, offsets[i - 1] * -1, offsets[i - 1] * 2, offsets[i - 1] * 2, startAngle + sweepAngle, -sweepAngle);
                                        }

                                    }
                                }
                                else
                                {

                                    // The innermost ring is a solid disc when one slice takes all
                                    // 360 degrees, and otherwise a wedge from the centre.
                                    if (targetAngle == 360)
                                    {
                                        ce.Path.AddEllipse(offsets[i] * -1, offsets[i] * -1, offsets[i] * 2, offsets[i] * 2);
                                    }
                                    else
                                    {
                                        ce.Path.AddPie(offsets[i] * -1, offsets[i] * -1, offsets[i] * 2, offsets[i] * 2, startAngle, sweepAngle);
                                    }
                                }

                                // Closing the figure joins the two arcs, or the wedge, into one
                                // closed shape that can be filled.
                                ce.Path.CloseFigure();


                                start += sweepAngle;


                            }

                            // An entity is added for every non-NaN value, even when the checks
                            // above drew nothing into its path.
                            ch.ChartEntities.Add(ce);
                        }
                    }

                }
            }
            return offset;


        }
    }
}
