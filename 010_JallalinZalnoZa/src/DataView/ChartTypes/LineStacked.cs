/*
 * Draws stacked lines on top of the line type. It enables the same transformations as stacked
 * columns and forces a numeric Y axis and a text X axis with no fill. It stacks cloned series
 * values into ch.Values and hands them to the base line drawing with stacking enabled. Unlike the
 * column version, it does not run the base ProcessSeries, and it supplies a zero offset when none
 * is passed in.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.DataView.ChartEssentials;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.DataView.ChartTypes
{
    internal class LineStacked : Line
    {
        public LineStacked()
            : base()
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

            cc.YAxis.UseInbetweenTickers = false;
            // The axis draw and grid flags are reset only when the type changes, which keeps
            // earlier choices on an axis that already has that type.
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
            cc.DrawFill = false;
        }

        public override void ProcessSeries(Jallalin.ZalnoZa.DataView.ChartEssentials.ChartHolder ch, ref float[] offset)
        {
            List<Series> seriesList = null;
            if (ch.SplitFieldSeries != null)
            {
                seriesList = ch.SplitFieldSeries.AllSeries;
            }
            if (seriesList != null && seriesList.Count > 0)
            {
                ChartConfiguration config = ch.ChartConfiguration;

                var makeValues = new List<List<float>>();
                foreach (Series cs in seriesList)
                    makeValues.Add(cs.Values.GetClonedList(MeasureFieldCategories.Values));

                // A zero offset per category, sized from the first series, when none came in.
                if (offset == null)
                    offset = new float[makeValues[0].Count];

                // Passes false where stacked columns pass true, and stacking works on the clones,
                // so the series data stays unchanged.
                MakeStacked(makeValues, false, config.IsLogarithmic, config.LogBase);

                if (CanUseCompoundOffset && config.CompoundStackedOffset)
                    UseStackedOffset(makeValues, ref offset);

                ch.Values = makeValues;

                // Overrides the X setting made in InitializeChartType: exactly one category, such
                // as a single period, turns between-tick placement on, while two or more turn it
                // off.
                if (ch.Values[0].Count == 1)
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = true;
                else
                    ch.ChartConfiguration.XAxis.UseInbetweenTickers = false;
            }
        }

        public override float[] VisualizeSeries(ChartHolder ch, float[] offset)
        {
            ch.ChartLabels.Clear();
            // Without processed values, for example when ProcessSeries found no series, the labels
            // stay cleared, the offset is returned unchanged and the base drawing is skipped.
            if (ch.Values == null)
                return offset;

            return base.visualizeSeries(ch, offset, true);

        }


    }
}
