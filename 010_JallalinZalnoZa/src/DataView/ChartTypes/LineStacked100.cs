/*
 * Turns the series into percentage-stacked lines. Each index is scaled so that the absolute values
 * of all series sum to 1. The scaled values are then stacked and capped at 1, and the shared line
 * drawing runs with stack true so labels show each layer's percentage. Unlike Line.ProcessSeries
 * it does not call the base ProcessSeries, though it repeats the offset and tick setup.
 */
namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class LineStacked100 : Line
    {
        #region Methods

        /// <summary>
        /// The Line constructor runs first, so the other capability flags it sets stay on.
        /// </summary>
        public LineStacked100()
        {
            Cumulativable = true;
        }

        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);
            cc.YAxis.UseInbetweenTickers = false;
            // Both the axis and the value labels switch to percent, matching the 0–1 values
            // produced below.
            cc.YAxis.IsPercent = true;
            cc.ValueLabelformatPercent = true;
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

        public override void ProcessSeries(ChartEssentials.ChartHolder ch, ref float[] offset)
        {
            var allSeries = ch.SplitFieldSeries?.AllSeries;

            if (allSeries != null && allSeries.Count > 0)
            {
                var cc = ch.ChartConfiguration;

                var clonedValues = new System.Collections.Generic.List<System.Collections.Generic.List<float>>();
                var uids = new System.Collections.Generic.List<System.Collections.Generic.List<bool>>();

                foreach (var series in allSeries)
                {
                    clonedValues.Add(series.Values.GetClonedList(Jallalin.ZalnoZa.Controls.TabElements.MeasureFieldCategories.Values));

                    //Cumulative operations using offset logic is not performed for Lines.
                }

                if (offset == null)
                {
                    offset = new float[clonedValues[0].Count];
                }

                // Turns each index into shares of 1. For A=1 and B=3 this gives 0.25 and 0.75. An
                // index whose absolute values sum to about zero is set to 0, and NaN entries are
                // skipped.
                Make100Percent(clonedValues);
                // With false, negatives add to the same running total as positives, so 0.25 and
                // 0.75 become A=0.25 and B=1.0. Under a logarithmic chart the log-space stacking
                // is used instead.
                MakeStacked(clonedValues, false, cc.IsLogarithmic, cc.LogBase);
                // Keeps every stacked top at or below 1, that is 100%. NaN entries are left as
                // they are.
                CapMaxValues(clonedValues, 1);

                ch.Values = clonedValues;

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

        public override float[] VisualizeSeries(ChartEssentials.ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();

            if (ch.Values == null)
            {
                return offset;
            }

            // Stacking on offset makes the labels per-layer: A is labelled 25, offset becomes
            // 0.25, and B at 1.0 is labelled 75.
            return visualizeSeries(ch, offset, true);
        }
    }

    #endregion Methods
}
