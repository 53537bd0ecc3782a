/*
 * Sets up and prepares a 100% stacked area chart. InitializeChartType makes the Y axis a percent
 * data axis and the X axis a text list. ProcessSeries takes each split series' Values list and
 * passes the lists through the inherited normalizing and stacking helpers in a fixed order. It
 * then stores the result in ch.Values. VisualizeSeries clears the holder's labels and hands
 * drawing to the shared visualizeSeries routine.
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
    /// Chart type representing an area stacked 100% chart, using dimensions-, and 
    /// measure field categories
    /// </summary>
    class AreaStacked100 : Area
    {
        /// <summary>
        /// Enables cumulative, difference and sliding-average processing for this type. The base
        /// constructor runs first, so these assignments replace any values it set.
        /// </summary>
        public AreaStacked100()
        {
            Cumulativable = true;
            Differencable = true;
            SlidingAverageable = true;
        }
        #region Public Methods

        /// <summary>
        /// initializes a chart type
        /// </summary>
        /// <param name="cc"></param>
        public override void InitializeChartType(ChartConfiguration cc)
        {
            // The base runs first so that the axis and fill settings below take precedence over
            // what Area configured.
            base.InitializeChartType(cc);

            cc.YAxis.UseInbetweenTickers = false;
            cc.YAxis.IsPercent = true;
            cc.ValueLabelformatPercent = true;
            // The axis type is replaced only when it differs. If the Y axis is already a data
            // axis, the user's DrawAxis and DrawGridLines choices are kept.
            if (cc.YAxis.Type != AxisType.Data)
            {
                cc.YAxis.Type = AxisType.Data;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = true;
            }

            cc.XAxis.UseInbetweenTickers = false;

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
        /// When there is no split series or it is empty, this does nothing: ch.Values and offset
        /// are left as they were.
        /// </summary>
        public override void ProcessSeries(ChartHolder ch, ref float[] offset)
        {
            List<Series> ss = null;

            if (ch.SplitFieldSeries != null)
            {
                ss = ch.SplitFieldSeries.AllSeries;
            }

            if (ss != null && ss.Count > 0)
            {
                // gottaa remove bottom gap in case of single dimensions

                if (ss[0].Values.Count == 1)
                {
                    // Chosen from the first series' value count: exactly one category turns
                    // in-between tickers on, and two or more turn them off, as InitializeChartType
                    // set them.
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = true;
                }
                else
                {
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = false;
                }

                ChartConfiguration cc = ch.ChartConfiguration;

                List<List<float>> newFs = new List<List<float>>();
                List<List<bool>> newRs = new List<List<bool>>();

                // create copies

                foreach (Series s in ss)
                {
                    // Builds one list per series, in the same order as ss, so newFs[k] belongs to
                    // ss[k].
                    newFs.Add(s.Values.GetClonedList(MeasureFieldCategories.Values));
                }
                if (offset == null)
                {
                    // A null offset becomes a zero-filled array with one slot per value of the
                    // first series.
                    offset = new float[newFs[0].Count];
                }

                // The helpers work on newFs in this order: floor at 0, Make100Percent, MakeStacked
                // (passed false here, true in ColumnStacked100), then ceiling at 1. Changing the
                // order changes what each helper receives.
                CapMinValues(newFs, 0f);
                Make100Percent(newFs);
                MakeStacked(newFs, false, cc.IsLogarithmic, cc.LogBase);
                CapMaxValues(newFs, 1f);
                ch.Values = newFs;
            }
        }

        /// <summary>
        /// Clearing ChartLabels first means labels from an earlier pass are not kept alongside the
        /// new ones.
        /// </summary>
        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();
            return visualizeSeries(ch, offset, true);
        }

        #endregion
    }
}
