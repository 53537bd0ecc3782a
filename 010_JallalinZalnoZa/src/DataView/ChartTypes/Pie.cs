/*
 * Draws a pie when each series has one value and concentric rings when it has several. The axes
 * are fixed to -1..1 with proportional scaling, and shapes stay within radius 0.95. The start
 * angle comes from PieChartStart, and the sign of each sweep comes from the counterclockwise flag.
 * In ring mode, slices of the same member field across all rings go into one entity, and these
 * entities are added after the loop. In pie mode, each series gets its own entity plus a
 * percentage label for slices above 1 percent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class Pie : AbstractChartType
    {
        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            // The -1..1 bounds on both axes place the centre at the origin and leave room for
            // radius 0.95.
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
            List<Series> allSeries = null;
            if (ch.SplitFieldSeries != null)
                allSeries = ch.SplitFieldSeries.AllSeries;

            float pieChartGapSize = ch.ChartConfiguration.PieChartGapSize;
            float pieStartAngle;
            // Up maps to 90 degrees, Left to 180 and Down to 270; every other value starts at 0.
            switch (ch.ChartConfiguration.PieChartStart)
            {
                case PieStartType.Up:
                    pieStartAngle = 90;
                    break;
                case PieStartType.Left:
                    pieStartAngle = 180;
                    break;
                case PieStartType.Down:
                    pieStartAngle = 270;
                    break;
                default:
                    pieStartAngle = 0;
                    break;
            }

            if (allSeries != null && allSeries.Count > 0)
            {
                Dictionary<uint, ChartEntity> arc = new Dictionary<uint, ChartEntity>();

                // With more than one category, each category becomes a ring; ring i spans radius
                // ringWidth*i to ringWidth*(i+1), and the outer edge is 0.95.
                if (allSeries[0].Values.Count > 1)
                {
                    int ringCount = allSeries[0].Values.Count;
                    float ringWidth = 0.95f / (float)ringCount;
                    // Rings are built from the outermost inwards, and the slice angle restarts at
                    // the start angle for each ring.
                    for (int i = ringCount - 1; i >= 0; i--)
                    {
                        float total = 0f;
                        foreach (Series series in allSeries)
                        {
                            if (!float.IsNaN(series.Values[i]))
                            {
                                total += Math.Abs(series.Values[i]);
                            }
                        }

                        // A zero total is replaced by 1, which avoids division by zero; every
                        // slice then gets 0 degrees and is skipped by the sliceAngle > 0 test.
                        if (total == 0)
                        {
                            total = 1;
                        }

                        float angle = pieStartAngle;
                        foreach (Series series in allSeries)
                        {
                            if (!float.IsNaN(series.Values[i]))
                            {
                                ChartEntity chartEntity;
                                // Entities are keyed by the member field id, so the same member's
                                // slices on every ring collect into one path, and series that
                                // share an id merge.
                                if (arc.ContainsKey(series.ActionField.MemberField.Id))
                                {
                                    chartEntity = arc[series.ActionField.MemberField.Id];
                                }
                                else
                                {
                                    chartEntity = new ChartEntity(ch.SplitFieldSeries, series, -1, series.Caption);
                                    arc.Add(series.ActionField.MemberField.Id, chartEntity);
                                }
                                float sliceAngle = Math.Abs(series.Values[i]) / total * 360f;
                                // With dynamic start, whenever angle is exactly 0 the slice is
                                // shifted to centre on 0 degrees, so a 90 degree slice starts at
                                // -45.
                                if (ch.ChartConfiguration.PieChartDynamicStart && angle == 0)
                                {
                                    angle = -(sliceAngle / 2);
                                }
                                
                                
                                if (sliceAngle > 0)
                                {
                                    float start;
                                    float sweep;
                                    if (ch.ChartConfiguration.PieChartCounterClockwise)
                                    {
                                        start = angle ;
                                        sweep = sliceAngle;
                                    }
                                    else
                                    {
                                        start = angle;
                                        sweep = -sliceAngle;
                                    }
                                    // An outer ring is traced as its outer arc and then its inner
                                    // arc backwards, which closes into a band. The gap widens the
                                    // inner radius: ringWidth 0.3, ring 1 and gap 0.02 give an
                                    // inner radius of 0.32 and an outer radius of 0.6.
                                    if (i > 0)
                                    {
                                        chartEntity.Path.AddArc(ringWidth * (float)(i + 1) * -1f, ringWidth * (float)(i + 1) * -1f, ringWidth * (float)(i + 1) * 2f, ringWidth * (float)(i + 1) * 2f, start, sweep);
                                        if (ch.ChartConfiguration.PieChartUseGap)
                                        {
                                            chartEntity.Path.AddArc((ringWidth * (float)i + pieChartGapSize) * -1f, (ringWidth * (float)i + pieChartGapSize) * -1f, (ringWidth * (float)i + pieChartGapSize) * 2f, (ringWidth * (float)i + pieChartGapSize) * 2f, start + sweep, -sweep);
                                        }
                                        else
                                        {
                                            chartEntity.Path.AddArc(ringWidth * (float)i * -1f, ringWidth * (float)i * -1f, ringWidth * (float)i * 2f, ringWidth * (float)i * 2f, start + sweep, -sweep);
                                        }
                                    }
                                    else if (sliceAngle == 360)
                                    {
                                        chartEntity.Path.AddEllipse(ringWidth * (float)(i + 1) * -1f, ringWidth * (float)(i + 1) * -1f, ringWidth * (float)(i + 1) * 2f, ringWidth * (float)(i + 1) * 2f);
                                    }
                                    else
                                    {
                                        chartEntity.Path.AddPie(ringWidth * (float)(i + 1) * -1f, ringWidth * (float)(i + 1) * -1f, ringWidth * (float)(i + 1) * 2f, ringWidth * (float)(i + 1) * 2f, start, sweep);
                                    }
                                    chartEntity.Path.CloseFigure();
                                    // The angle moves by the signed sweep, so the next slice
                                    // starts where this one ended in either direction.
                                    angle += sweep;
                                }
                            }
                        }
                    }
                }
                else if (allSeries[0].Values.Count == 1)
                {
                    float total = 0f;
                    foreach (Series series in allSeries)
                    {
                        if (!float.IsNaN(series.Values[0]))
                        {
                            total += Math.Abs(series.Values[0]);
                        }
                    }

                    // A zero total becomes 1, which leaves every slice at 0 degrees instead of
                    // dividing by zero.
                    if (total == 0)
                    {
                        total = 1;
                    }

                    float angle = pieStartAngle;
                    foreach (Series series in allSeries)
                    {
                        if (!float.IsNaN(series.Values[0]))
                        {
                            float start;
                            float sweep;
                            
                            float sliceAngle = Math.Abs(series.Values[0]) / total * 360f;
                            if (ch.ChartConfiguration.PieChartCounterClockwise)
                            {
                                start = angle;
                                sweep = sliceAngle;
                            }
                            else
                            {
                                start = angle;
                                sweep = -sliceAngle;
                            }
                            ChartEntity chartEntity = new ChartEntity(ch.SplitFieldSeries, series, -1, series.Caption);
                            if (sliceAngle == 360)
                            {
                                chartEntity.Path.AddEllipse(-0.95f, -0.95f, 1.9f, 1.9f);
                            }
                            else
                            {
                                chartEntity.Path.AddPie(-0.95f, -0.95f, 1.9f, 1.9f, start, sweep);
                            }

                            // Only slices above 1 percent of the total get a label.
                            if (1 < Math.Abs(series.Values[0]) / total * 100)
                            {
                                // This is the slice's middle angle. Clockwise, angle has been
                                // lowered by earlier sweeps, so a first slice of 90 degrees from a
                                // start of 0 gives 360 - 45 + 0 = 315.
                                float labelAngle = (ch.ChartConfiguration.PieChartCounterClockwise)? sliceAngle / 2 + angle : 360 - sliceAngle / 2 + angle;

                                // This constant is pi/180 and converts degrees to radians for the
                                // quadrant tests and Math.Cos/Math.Sin.
                                labelAngle *= 0.017453292f;
                                ChartLabelOffsetType type = ChartLabelOffsetType.OnTopCenter;
                                // The quadrant of the middle angle picks the corner of the label
                                // that touches the rim.
                                if (labelAngle < Math.PI / 2)
                                {
                                    type = ChartLabelOffsetType.OnTopRight;
                                }
                                else if (labelAngle < Math.PI)
                                {
                                    type = ChartLabelOffsetType.OnTopLeft;
                                }
                                else if (labelAngle < 3 * Math.PI / 2)
                                {
                                    type = ChartLabelOffsetType.OnBottomLeft;
                                }
                                else
                                {
                                    type = ChartLabelOffsetType.OnBottomRight;
                                }

                                // The label point lies on the rim at radius 0.95. Near the four
                                // extremes of the rim, the corner choice is replaced by a side or
                                // centre anchor; for example, an angle of 0 gives (0.95, 0) and
                                // OnRight.
                                PointF pointf = new PointF((float)Math.Cos((double)labelAngle) * 0.95f, (float)Math.Sin((double)labelAngle) * 0.95f);
                                if (pointf.X <= 0.95f && pointf.X >= 0.9f)
                                {
                                    type = ChartLabelOffsetType.OnRight;
                                }
                                else if (pointf.X >= -0.95f && pointf.X <= -0.9f)
                                {
                                    type = ChartLabelOffsetType.OnLeft;
                                }
                                else if (pointf.Y <= 0.95f && pointf.Y >= 0.9f)
                                {
                                    type = ChartLabelOffsetType.OnTopCenter;
                                }
                                else if (pointf.Y >= -0.95f && pointf.Y <= -0.9f)
                                {
                                    type = ChartLabelOffsetType.OnBottomCenter;
                                }
                                // The label value is the slice's share in percent and is flagged
                                // as a percentage.
                                ch.ChartLabels.Add(new ChartLabel(pointf, type, 100f * (Math.Abs(series.Values[0]) / total), true));
                            }

                            angle += sweep;
                            ch.ChartEntities.Add(chartEntity);
                        }
                    }
                }

                // Ring entities are added last; in pie mode the dictionary is empty and nothing is
                // added.
                ch.ChartEntities.AddRange(arc.Values);
            }
            return offset;
        }

    }
}
