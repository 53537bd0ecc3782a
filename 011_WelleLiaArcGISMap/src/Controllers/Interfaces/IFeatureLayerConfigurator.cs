/*
 * Contract for an asynchronous step that takes a feature layer, a selection message and a
 * cancellation token, and returns the configured layer.
 */
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    public interface IFeatureLayerConfigurator
    {
        Task<FeatureLayer> ConfigureFeatureLayer(FeatureLayer layer, OperationalLayerSelectionMessage message, CancellationToken token);
    }
}
