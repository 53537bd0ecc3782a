using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Providers
{
    /// <summary>
    /// Supplies vector tiled layers.
    /// </summary>
    public interface IVectorTilesProvider
    {
        /// <summary>
        ///     Generates <see cref="ArcGISVectorTiledLayer" />  form <see cref="ArcGISVectorTiledLayer" /> based on unique id
        ///     retrieved from message.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        Task<ArcGISVectorTiledLayer> GetVectorLayer(OperationalLayerSelectionMessage message, CancellationToken token);
    }
}
