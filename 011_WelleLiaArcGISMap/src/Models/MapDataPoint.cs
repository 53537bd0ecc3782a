using System.Collections.Generic;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>
    /// One place on the map with the cube's values for it: one series per data split item, drawn
    /// as one chart symbol <see cref="PointWidth"/> wide.
    /// </summary>
    public class MapDataPoint
    {
        public GeographicalEntity GeographicalEntity { get; set; }
        public GeoPoint GeoPoint { get; set; }
        public List<MapDataSeries> DataSeries { get; set; } = new List<MapDataSeries>();

        /// <summary>The name of the value item (the measure shown).</summary>
        public string DataValueType { get; set; }

        /// <summary>The sum of the series' values.</summary>
        public float Total { get; set; }

        /// <summary>The symbol's diameter in pixels; null until sized.</summary>
        public double? PointWidth { get; set; }

        /// <summary>How many series the whole data set has (the colour palette spreads over them).</summary>
        public int AllDataSeriesCount { get; set; }
    }

    /// <summary>The place a data point stands for (a country, field, well ...).</summary>
    public class GeographicalEntity
    {
        public string Name { get; set; }
    }
}
