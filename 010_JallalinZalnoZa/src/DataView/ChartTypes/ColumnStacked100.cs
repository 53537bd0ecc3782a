/*
 * Prepares a 100% stacked column chart on top of the clustered column type. InitializeChartType
 * makes the Y axis a percent data axis and the X axis a text list. ProcessSeries first lets the
 * base process the series. It then builds its own per-series value lists, normalizes and stacks
 * them, and can add a compound offset. The result replaces ch.Values. VisualizeSeries clears
 * labels and delegates to visualizeSeries.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.Drawing;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    /// <summary>
    /// Chart type representing a column chart, using dimensions-, and 
    /// measure field categories
    /// </summary>
    class ColumnStacked100 : ColumnClustred
    {
        /// <summary>
        /// Only the sliding-average option is enabled here. The base constructor has already run,
        /// so any value it gave this flag is replaced.
        /// </summary>
        public ColumnStacked100()
        {
            SlidingAverageable = true;
        }

        #region Public Methods
        public override void InitializeChartType(ChartConfiguration cc)
        {
            // Runs the clustered column setup first; the settings below then take precedence.
            base.InitializeChartType(cc);

            cc.YAxis.UseInbetweenTickers = false;
            cc.YAxis.IsPercent = true;
            cc.ValueLabelformatPercent = true;
            if (cc.YAxis.Type != AxisType.Data)
            {
                cc.YAxis.Type = AxisType.Data;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = true;
            }

            // In-between tickers stay on so that each column sits between two ticks.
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
        
        public override void ProcessSeries(ChartHolder ch, ref float[] offset)
        {
            List<Series> ss = null;

            if (ch.SplitFieldSeries != null)
            {
                ss = ch.SplitFieldSeries.AllSeries;
            }

            if (ss != null && ss.Count > 0)
            {
                // The base processing runs only when there are series. Its result in ch.Values is
                // then replaced by the lists built below.
                base.ProcessSeries(ch, ref offset);
                ChartConfiguration cc = ch.ChartConfiguration;

                List<List<float>> newFs = new List<List<float>>();
                List<List<bool>> newRs = new List<List<bool>>();

                // create copies
                foreach (Series s in ss)
                {
                    // One list per series, in ss order, taken from the Values category.
                    newFs.Add(s.Values.GetClonedList(MeasureFieldCategories.Values));
                }

                // Unlike AreaStacked100, there is no floor step at 0 here. MakeStacked receives
                // true, and the ceiling is applied after stacking.
                Make100Percent(newFs);
                MakeStacked(newFs, true, cc.IsLogarithmic, cc.LogBase);
                CapMaxValues(newFs, 1f);
                // The compound offset is applied only when the type allows it, the configuration
                // asks for it, and the caller passed a non-null offset. This method never creates
                // the array itself.
                if (CanUseCompoundOffset && cc.CompoundStackedOffset && offset != null)
                {
                    UseStackedOffset(newFs, ref offset);
                }
                ch.Values = newFs;
            }
        }

        /// <summary>
        /// Clearing ChartLabels first means labels from a previous pass are not kept.
        /// </summary>
        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {

            ch.ChartLabels.Clear();
            return visualizeSeries(ch, offset, true);
        }

        #endregion
    }
}
