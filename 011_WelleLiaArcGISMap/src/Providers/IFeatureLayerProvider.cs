using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Providers
{
    /// <summary>
    /// Builds feature layers from shapefile tables.
    /// </summary>
    public interface IFeatureLayerProvider
    {
        /// <summary>
        ///     Generates <see cref="FeatureLayer" /> form <see cref="ShapefileFeatureTable" /> based on unique id retrieved from
        ///     message.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        Task<FeatureLayer> GetFeatureLayer(OperationalLayerSelectionMessage message, CancellationToken token);

        /// <summary>
        /// Returns false when no table could be loaded from the address, and the out value should
        /// then be ignored.
        /// </summary>
        bool TryLoadFeatureTable(string layerUrl, out ShapefileFeatureTable featureTable);
    }
}
