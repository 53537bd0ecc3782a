using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.DataView.Drawing
{
    /// <summary>
    /// The series of one chart, with the split field that makes them (SplitField) and the
    /// outermost field on the same axis.
    /// </summary>
    internal class SplitFieldSeries
    {
        public SplitFieldSeries(SplitItem outerField, SplitItem splitField, List<Series> allSeries, DataManager dataManager, bool percentageFormat)
        {
            OuterField = outerField;
            SplitField = splitField;
            AllSeries = allSeries;
            DataManager = dataManager;
            PercentageFormat = percentageFormat;
        }

        public SplitItem OuterField { get; private set; }

        public SplitItem SplitField { get; private set; }

        public List<Series> AllSeries { get; private set; }

        public DataManager DataManager { get; private set; }

        /// <summary>Whether the values are shown as percentages (100% charts, pies).</summary>
        public bool PercentageFormat { get; set; }
    }
}
