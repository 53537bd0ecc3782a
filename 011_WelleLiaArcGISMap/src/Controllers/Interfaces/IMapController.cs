using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Mapping;
using Esri.ArcGISRuntime.UI;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using WelleLia.CubeBrowser.Data.Configuration.Map;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    /// <summary>
    /// Manages operational layers, data point graphics and labels on a map.
    /// </summary>
    public interface IMapController
    {
        /// <summary>
        ///     Toggle OperationalLayer in ArcGIS
        /// </summary>
        /// <param name="map"></param>
        /// <param name="message"></param>
        /// <param name="token"></param>
        /// <param name="operationalLayers"></param>
        Task ToggleOperationalLayerAsync(Map map,
            OperationalLayerSelectionMessage message, CancellationToken token, ObservableCollection<OperationalLayer> operationalLayers);

        /// <summary>
        ///     Filters graphics from given graphics overlay  based on given selection area.
        /// </summary>
        /// <param name="displayLayer"></param>
        /// <param name="selectedArea"></param>
        void FilterDataLayer(GraphicsOverlay displayLayer, Geometry selectedArea);

        /// <summary>
        ///     Filters Graphics from given graphics overlay based on list of Names
        /// </summary>
        /// <param name="displayLayer"></param>
        /// <param name="names"></param>
        void FilterDataLayerByName(GraphicsOverlay displayLayer, List<string> names);

        /// <summary>
        ///     Generates graphics from given data points.
        /// </summary>
        /// <param name="dataPoints"></param>
        /// <param name="mapConfig"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        Dictionary<Graphic, MapDataPoint> GenerateGraphicDataPoints(IList<MapDataPoint> dataPoints,
            MapConfiguration mapConfig, CancellationToken cancellationToken);

        /// <summary>
        ///     Clears data points form layer and the given cache.
        /// </summary>
        /// <param name="displayLayer"></param>
        /// <param name="dataPointsCache"></param>
        void ClearDataPoints(GraphicsOverlay displayLayer, IDictionary<Graphic, MapDataPoint> dataPointsCache);

        /// <summary>
        ///     Displays text labels on the map for given data points and given chart configuration
        /// </summary>
        /// <param name="displayLayer"></param>
        /// <param name="dataPoints"></param>
        /// <param name="configuration"></param>
        void DisplayLabels(GraphicsOverlay displayLayer, ICollection<MapDataPoint> dataPoints,
            MapChartConfiguration configuration);

        /// <summary>
        /// Returns false when the custom layer could not be reloaded.
        /// </summary>
        bool TryReloadLayer(CustomLayerConfiguration customLayerConfig);
    }
}
