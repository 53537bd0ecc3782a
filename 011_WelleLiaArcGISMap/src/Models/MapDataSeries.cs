using System.Collections.Generic;
using System.Linq;
using WelleLia.CubeBrowser.Datastructure;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>One slice or bar of a data point's chart: the value of one data split item.</summary>
    public class MapDataSeries
    {
        public MapDataPoint DataPoint { get; set; }
        public double Value { get; set; }
        public int DataSeriesIndex { get; set; }
        public PatternInfo Pattern { get; set; }
        public List<MapDataSplitField> DataSplitFields { get; set; } = new List<MapDataSplitField>();

        /// <summary>The split fields' names joined, e.g. "Country / Fuel".</summary>
        public string CombinedDataSplitFieldName => string.Join(" / ", DataSplitFields.Select(splitField => splitField.Name));

        /// <summary>The split fields' values joined, e.g. "Norway / Gas".</summary>
        public string CombinedDataSplitFieldValue => string.Join(" / ", DataSplitFields.Select(splitField => splitField.Value));
    }

    /// <summary>A data split field and the item of it a series stands for.</summary>
    public class MapDataSplitField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
