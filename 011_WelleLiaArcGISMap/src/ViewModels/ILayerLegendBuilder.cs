/*
 * Internal contract for building data-size legend entries from map data points, using a settable
 * map chart configuration.
 */
using System.Collections.Generic;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration.Map;

namespace WelleLia.ArcGISMap.ViewModels
{
    internal interface ILayerLegendBuilder
    {
        MapChartConfiguration MapChartConfiguration { get; set; }
        List<DataSizeLegendInfo> BuildDataSizeLegend(IList<MapDataPoint> mapDataPoints);
    }
}
