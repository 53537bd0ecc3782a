/*
 * Internal contract that configures a vector tiled layer asynchronously from a numeric geometry
 * type, a companion feature layer, a selection message and a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    internal interface IVectorTilesConfigurator
    {
        Task<ArcGISVectorTiledLayer> ConfigureVectorLayer(int geometryType, ArcGISVectorTiledLayer layer,
            FeatureLayer featureLayer, OperationalLayerSelectionMessage message, CancellationToken token);
    }
}
