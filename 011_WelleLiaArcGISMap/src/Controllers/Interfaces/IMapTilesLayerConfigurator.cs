using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    /// <summary>
    /// Applies settings from a selection message to a tiled map layer.
    /// </summary>
    public interface IMapTilesLayerConfigurator
    {
        /// <summary>
        ///     Configure the standard layer
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="message"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        Task<ArcGISTiledLayer> ConfigureMapTiles(int geometryType, ArcGISTiledLayer layer, OperationalLayerSelectionMessage message, CancellationToken token);
    }
}
