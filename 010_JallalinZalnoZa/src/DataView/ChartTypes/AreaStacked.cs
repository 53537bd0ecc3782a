/*
 * Prepares data for a stacked area chart. The constructor turns on every capability flag.
 * InitializeChartType forces a data Y axis, a text-list X axis and filled drawing. ProcessSeries
 * copies each series' values, stacks the copies with MakeStackedArea and stores them in ch.Values.
 * VisualizeSeries then clears the labels and builds the drawing with stack set to true, returning
 * the offset for further stacked elements.
 */
namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class AreaStacked : Area
    {
        #region Methods

        public AreaStacked()
        {
            CanUseCompoundOffset = true;
            Cumulativable = true;
            Differencable = true;
            Normalizable = true;
            SlidingAverageable = true;
        }

        /// <summary>
        /// The axis type, axis drawing and grid settings are reset only when the axis is not
        /// already of the wanted type, so a configuration that already has that type keeps its own
        /// DrawAxis and DrawGridLines choices.
        /// </summary>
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
            cc.DrawFill = true;
        }

        public override void ProcessSeries(ChartEssentials.ChartHolder ch, ref float[] offset)
        {
            var allSeries = ch.SplitFieldSeries?.AllSeries;

            if ((allSeries != null) && allSeries.Count > 0)
            {
                // A first series with only one point switches the X axis to in-between tickers;
                // otherwise they are turned off.
                if (allSeries[0].Values.Count == 1)
                {
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = true;
                }
                else
                {
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = false;
                }

                base.ProcessSeries(ch, ref offset);
                var cc = ch.ChartConfiguration;
                var clonedValues = new System.Collections.Generic.List<System.Collections.Generic.List<float>>();
                var uids = new System.Collections.Generic.List<System.Collections.Generic.List<bool>>();

                foreach (var series in allSeries)
                {
                    clonedValues.Add(series.Values.GetClonedList(Jallalin.ZalnoZa.Controls.TabElements.MeasureFieldCategories.Values));
                }

                // Stacks the copies in place, and offset is allocated as zeros when it is null. In
                // the linear case negatives are summed first and lower the base: A=[2,-1], B=[3,4]
                // with a zero offset gives A=[2,-1], B=[5,3], because index 1 starts at -1 and
                // only the positive parts are added on top. The log case ignores offset and seeds
                // the running total from the first series.
                MakeStackedArea(clonedValues, ref offset, ch.ChartConfiguration.IsLogarithmic, cc.LogBase);

                ch.Values = clonedValues;
            }
        }

        public override float[] VisualizeSeries(ChartEssentials.ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();
            return visualizeSeries(ch, offset, true);
        }

        #endregion Methods
    }
}
