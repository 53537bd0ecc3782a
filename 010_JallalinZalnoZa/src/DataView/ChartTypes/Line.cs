/*
 * Draws line charts and holds the drawing routine that the stacked line type reuses.
 * InitializeChartType sets a data Y axis and a text-list X axis with no fill. ProcessSeries copies
 * the series values into ch.Values and makes sure a zero offset array exists. visualizeSeries then
 * walks every range of every series, adds line figures and value labels to a ChartEntity per
 * series, and tracks the Y extent for the axis. When stack is true it writes each drawn value into
 * offset so the next layer and its labels measure from it. Type checks against LineStacked and
 * LineStacked100 choose the joining and label behaviour inside the shared routine.
 */
namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class Line : AbstractChartType
    {
        #region Methods

        public Line()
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
            if (cc.YAxis.Type != ChartEssentials.AxisType.Data)
            {
                cc.YAxis.Type = ChartEssentials.AxisType.Data;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = true;
            }

            cc.XAxis.UseInbetweenTickers = false;
            if (cc.XAxis.Type != ChartEssentials.AxisType.TextList)
            {
                cc.XAxis.Type = ChartEssentials.AxisType.TextList;
                cc.XAxis.DrawAxis = true;
                cc.XAxis.DrawGridLines = false;
            }

            cc.ProptionalScale = false;
            cc.DrawFill = false;
        }

        /// <summary>
        /// Copies every series so that later stacking or normalising never writes back into the
        /// field series. An empty series list is left alone.
        /// </summary>
        public override void ProcessSeries(ChartEssentials.ChartHolder ch, ref float[] offset)
        {
            var allSeries = ch.SplitFieldSeries?.AllSeries;

            // With no split series, or an empty list, ch.Values and offset are left as they were.
            if (allSeries != null && allSeries.Count > 0)
            {
                base.ProcessSeries(ch, ref offset);
                var cc = ch.ChartConfiguration;

                var clonedValues = new System.Collections.Generic.List<System.Collections.Generic.List<float>>();
                var uids = new System.Collections.Generic.List<System.Collections.Generic.List<bool>>();

                foreach (var series in allSeries)
                {
                    clonedValues.Add(series.Values.GetClonedList(Jallalin.ZalnoZa.Controls.TabElements.MeasureFieldCategories.Values));

                    //Cumulative operations using offset logic is not performed for Lines.
                }

                // Guarantees a zero offset as long as the first series, because visualizeSeries
                // reads offset at every drawn index.
                if (offset == null)
                {
                    offset = new float[clonedValues[0].Count];
                }

                ch.Values = clonedValues;

                // A single category turns on in-between X tickers, so that one point is not drawn
                // on the axis edge.
                if (ch.Values[0].Count == 1)
                {
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = true;
                }
                else
                {
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = false;
                }
            }
        }

        /// <summary>
        /// Returns the offset it was given, updated in place when stack is true. ch.Values must
        /// line up by index with SplitFieldSeries.AllSeries, which holds as long as ProcessSeries
        /// built ch.Values from that list.
        /// </summary>
        protected float[] visualizeSeries(ChartEssentials.ChartHolder ch, float[] offset, bool stack)
        {
            if (ch.Values == null)
            {
                return offset;
            }

            var values = ch.Values;
            var globalMaxYvalue = 0f;
            // The Y minimum starts at float.MaxValue only under logarithmic zoom on a
            // non-logarithmic chart or axis, so the axis fits the data. Otherwise both extremes
            // start at 0, which keeps zero on the axis.
            var globalMinYvalue = ch.ChartConfiguration.LogarithmicAxisZoom && (!ch.ChartConfiguration.IsLogarithmic || !ch.ChartConfiguration.LogarithmicAxises) ? float.MaxValue : 0f;

            for (int i = 0; i < values.Count; i++)
            {
                var fieldSeries = ch.SplitFieldSeries.AllSeries[i];

                //The drawing-time data structure
                var chartEntity = new ChartEssentials.ChartEntity(ch.SplitFieldSeries, fieldSeries, -1, fieldSeries.Caption);

                foreach (var range in fieldSeries.Ranges)
                {
                    // Finds the first chart-level range that contains this series range. If none
                    // matches, outsideRange keeps its default value.
                    var outsideRange = default(ChartEssentials.Series.Range);

                    foreach (var r in ch.Ranges)
                    {
                        if (r.InRange(range))
                        {
                            outsideRange = r;
                            break;
                        }
                    }

                    // The value at the end of the range is always counted in the Y extent and
                    // labelled, because the segment loop below only labels start points.
                    var val = values[i][range.To];

                    globalMinYvalue = System.Math.Min(globalMinYvalue, val);
                    globalMaxYvalue = System.Math.Max(globalMaxYvalue, val);

                    // The label shows the layer's own share, which is its height minus the offset.
                    // For the 100% type it is scaled to a percentage: val 0.75 over offset 0.25
                    // gives 50.
                    if (this is LineStacked100)
                    {
                        ch.ChartLabels.Add(new ChartEssentials.ChartLabel(new System.Drawing.PointF(range.To, val), ChartEssentials.ChartLabelOffsetType.OnTopCenter, (val - offset[range.To]) * 100, true));
                    }
                    else
                    {
                        ch.ChartLabels.Add(new ChartEssentials.ChartLabel(new System.Drawing.PointF(range.To, val), ChartEssentials.ChartLabelOffsetType.OnTopCenter, (val - offset[range.To])));
                    }

                    // A one-point range gets a short horizontal mark 0.25 to each side when it
                    // fills its whole outer range or the chart is not stacked. Otherwise, in
                    // stacked charts, it is joined to the offset height at the neighbouring index
                    // on each side that lies inside the outer range.
                    if (range.From == range.To)
                    {
                        // Single line just draw it to indicated frame
                        if ((range.From == outsideRange.From && range.To == outsideRange.To) ||
                            (!(this is LineStacked) && !(this is LineStacked100)))
                        {
                            chartEntity.Path.StartFigure();
                            chartEntity.Path.AddLine(range.From - 0.25f, val, range.From + 0.25f, val);
                            chartEntity.Path.CloseFigure();
                        }

                        //In case outside is single frame is allowed to have mulitple splits that are to be joined
                        //to the "segue lines" from outside range to draw the correct split coloring and drawing
                        else
                        {
                            // Draw a line from the outside last value to here if the part is visible
                            if (range.From > outsideRange.From && range.From > 0)
                            {
                                chartEntity.Path.StartFigure();
                                chartEntity.Path.AddLine(range.From, val, range.From - 1, offset[range.From - 1]);
                                chartEntity.Path.CloseFigure();
                            }

                            // Draw a line to the outside next value, if the part is visible
                            if (range.To < outsideRange.To)
                            {
                                chartEntity.Path.StartFigure();
                                chartEntity.Path.AddLine(range.From, val, range.From + 1, offset[range.From + 1]);
                                chartEntity.Path.CloseFigure();
                            }
                        }
                    }
                    else // It it is a multi-axis line
                    {
                        chartEntity.Path.StartFigure();
                        var to = range.To;
                        var from = range.From;

                        // Stacked types stretch the loop one step past each end that the outer
                        // range continues beyond, so this piece connects to the neighbouring
                        // piece's height.
                        if (this is LineStacked || this is LineStacked100)
                        {
                            if (range.To < outsideRange.To)
                            {
                                to += 1; // y value of not visible item needed
                            }

                            if (range.From > outsideRange.From)
                            {
                                from -= 1; // y value of last visible is needed, offset starts with last value
                            }
                        }

                        for (int p = from; p < to; p++)
                        {
                            var y1 = values[i][p];

                            // Points before range.From come from offset and are kept out of the Y
                            // extent; points inside the range widen it.
                            if (p < range.From)
                            {
                                y1 = offset[p];
                            }
                            else
                            {
                                globalMinYvalue = System.Math.Min(globalMinYvalue, y1);
                                globalMaxYvalue = System.Math.Max(globalMaxYvalue, y1);
                            }

                            var y2 = values[i][p + 1];

                            // Reached only when the range end was stretched; the end point comes
                            // from offset, and a NaN there drops that segment.
                            if (p >= range.To)
                            {
                                if (float.IsNaN(offset[p + 1]))
                                {
                                    continue;
                                }

                                y2 = offset[p + 1];
                            }

                            chartEntity.Path.AddLine(p, y1, p + 1, y2);

                            if (this is LineStacked100)
                            {
                                ch.ChartLabels.Add(new ChartEssentials.ChartLabel(new System.Drawing.PointF(p, y1), ChartEssentials.ChartLabelOffsetType.OnTopCenter, (y1 - offset[p]) * 100, true));
                            }
                            else
                            {
                                ch.ChartLabels.Add(new ChartEssentials.ChartLabel(new System.Drawing.PointF(p, y1), ChartEssentials.ChartLabelOffsetType.OnTopCenter, (y1 - offset[p])));
                            }

                            // Stores the drawn height so the next series' labels subtract it. When
                            // p lies before range.From, y1 was read from offset, so the same value
                            // is written back.
                            if (stack) // if stack is true change offset value with the new value
                            {
                                offset[p] = y1;
                            }
                        }
                    }

                    if (stack) // if stack is true change offset value with the new value
                    {
                        offset[range.To] = val;
                    }
                }

                ch.ChartEntities.Add(chartEntity);
            }

            // The Y extent covers every drawn point. The X extent runs from 0 to the number of
            // points in the first series minus one.
            ch.ChartConfiguration.YAxis.MaxDataValue = globalMaxYvalue;
            ch.ChartConfiguration.YAxis.MinDataValue = globalMinYvalue;
            ch.ChartConfiguration.XAxis.MaxDataValue = values[0].Count - 1;
            ch.ChartConfiguration.XAxis.MinDataValue = 0;
            return offset;
        }

        /// <summary>
        /// The base call only clears labels, and its null result is ignored. A plain line draws
        /// with stack false, so offset stays as ProcessSeries left it.
        /// </summary>
        public override float[] VisualizeSeries(ChartEssentials.ChartHolder ch, float[] offset)
        {
            base.VisualizeSeries(ch, offset);

            if (ch.Values == null)
            {
                return offset;
            }

            return visualizeSeries(ch, offset, false);
        }
    }

    #endregion Methods
}
