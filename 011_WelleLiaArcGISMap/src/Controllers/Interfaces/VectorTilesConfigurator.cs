/*
 * Prepares a vector tiled layer from a layer selection message. After null checks it sets the
 * layer's name and visibility, and copies the layer's scale range onto the message's layer. When
 * the legend is selected, it loads legend entries from the companion feature layer rather than the
 * vector layer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    internal class VectorTilesConfigurator : IVectorTilesConfigurator
    {
        /// <summary>
        ///     Configure the standard layer
        /// </summary>
        /// <param name="layer"></param>
        /// <param name="featureLayer"></param>
        /// <param name="message"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<ArcGISVectorTiledLayer> ConfigureVectorLayer(int geometryType, ArcGISVectorTiledLayer layer,
            FeatureLayer featureLayer, OperationalLayerSelectionMessage message, CancellationToken token)
        {
            if (layer == null)
                throw new ArgumentOutOfRangeException($"Only {nameof(layer)} of type {typeof(ArcGISVectorTiledLayer)} is null.");

            if (featureLayer == null)
                throw new ArgumentOutOfRangeException($"Only {nameof(featureLayer)} of type {typeof(FeatureLayer)} is null.");

            // The name joins geometry type and sort order, so type 2 with sort order 5 gives
            // "2.5".
            layer.Name = $"{geometryType}.{message.Layer.SortOrder}";
            layer.IsVisible = message.IsSelected;
            // Cancellation is checked once, after the name and visibility are already set.
            token.ThrowIfCancellationRequested();

            message.Layer.MinScale = layer.MinScale;
            message.Layer.MaxScale = layer.MaxScale;

            if (message.IsLegendSelected)
            {
                var legendInfos = await featureLayer.GetLegendInfosAsync();
                await message.Layer.SetLegendInfos(legendInfos, null);
            }

            return layer;
        }
    }
}
