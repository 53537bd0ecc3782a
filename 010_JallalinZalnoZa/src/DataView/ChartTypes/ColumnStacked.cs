/*
 * Draws stacked columns on top of the clustered column type. It turns on cumulative, difference,
 * compound offset, normalisation and sliding-average support, and forces a numeric Y axis and a
 * text X axis. Before the base drawing runs with stacking enabled, it replaces each series' values
 * with stacked totals.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.DataView.ChartTypes {
    internal class ColumnStacked : ColumnClustred {
    
        public ColumnStacked (): base()
        {
            this.Cumulativable = true;
            this.Differencable = true;
            this.CanUseCompoundOffset = true;
            Normalizable = true;
            SlidingAverageable = true;
        }

        public override void InitializeChartType(ChartConfiguration cc)
        {
            base.InitializeChartType(cc);

            if (cc.ValueLabelformatPercent)
                cc.ValueLabelOrientation = Orientation.Vertical;

            // The draw and grid flags are reset only when the axis type actually changes, so
            // settings made on an axis that is already Data survive reinitialisation.
            if (cc.YAxis.Type != AxisType.Data)
            {
                cc.YAxis.Type = AxisType.Data;
                cc.YAxis.DrawAxis = true;
                cc.YAxis.DrawGridLines = true;
            }
            cc.YAxis.UseInbetweenTickers = false;

            if (cc.XAxis.Type != AxisType.TextList)
            {
                cc.XAxis.Type = AxisType.TextList;
                cc.XAxis.DrawAxis = true;
                cc.XAxis.DrawGridLines = false;
            }
            // Columns sit between the X ticks, whereas stacked lines turn this off.
            cc.XAxis.UseInbetweenTickers = true;
            cc.ProptionalScale = false;
            cc.DrawFill = true;

        }


        /// <summary>
        /// Does nothing when there is no split-field series or it holds no series, leaving
        /// ch.Values as it was.
        /// </summary>
        public override void ProcessSeries(Jallalin.ZalnoZa.DataView.ChartEssentials.ChartHolder ch, ref float[] offset)
        {
            List<Series> seriesList = null;
            if (ch.SplitFieldSeries != null)
            {
                seriesList = ch.SplitFieldSeries.AllSeries;
            }
           
            if (seriesList != null && seriesList.Count > 0)
            {
                base.ProcessSeries(ch, ref offset);
                ChartConfiguration config = ch.ChartConfiguration;
                var makeValues = new List<List<float>>();
                // Each series' values are cloned so that stacking does not change the series' own
                // data.
                foreach (Series cs in seriesList)
                    makeValues.Add(cs.Values.GetClonedList(MeasureFieldCategories.Values));

                MakeStacked(makeValues, true, config.IsLogarithmic, config.LogBase);

                if (CanUseCompoundOffset && config.CompoundStackedOffset)
                    UseStackedOffset(makeValues, ref offset);

                // ch.Values ends up holding one stacked list per series, in series order.
                ch.Values = makeValues;
            }
        }


        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();
            return base.visualizeSeries(ch, offset, true);
        }

    }
}
