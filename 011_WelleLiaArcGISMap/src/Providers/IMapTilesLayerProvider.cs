using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Providers
{
    /// <summary>
    /// Supplies tiled map layers.
    /// </summary>
    public interface IMapTilesLayerProvider
    {
        /// <summary>
        ///     Generates <see cref="ArcGISTiledLayer" />  form <see cref="ArcGISTiledLayer" /> based on unique id retrieved from
        ///     message.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        Task<ArcGISTiledLayer> GetMapTileslayer(OperationalLayerSelectionMessage message, CancellationToken token);
    }
}
