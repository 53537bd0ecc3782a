/*
 * Applies a selection message to a tiled layer. It names the layer from the given geometry type
 * and sort order, sets visibility and copies the layer's scale range into the message. When the
 * legend is requested, it loads legend infos from the first sublayer. Cancellation is checked
 * once, before the message is changed.
 */
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Messages;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelleLia.ArcGISMap.Controllers
{
    public class MapTilesConfigurator : IMapTilesLayerConfigurator
    {
        public async Task<ArcGISTiledLayer> ConfigureMapTiles(int geometryType, ArcGISTiledLayer layer,
            OperationalLayerSelectionMessage message, CancellationToken token)
        {
            if (layer == null)
            {
                throw new ArgumentOutOfRangeException($"Only {nameof(layer)} of type {typeof(FeatureLayer)} is supported.");
            }

            layer.Name = $"{geometryType}.{message.Layer.SortOrder}";
            layer.IsVisible = message.IsSelected;
            token.ThrowIfCancellationRequested();
            message.Layer.MinScale = layer.MinScale;
            message.Layer.MaxScale = layer.MaxScale;
            if (message.IsLegendSelected)
            {
                // Only the first sublayer supplies legend infos, and no filters are passed. A
                // layer without sublayers gets no legend.
                var sublayer = layer.Sublayers.FirstOrDefault();
                if (sublayer != null)
                {
                    await message.Layer.SetLegendInfos(await sublayer.GetLegendInfosAsync(), null);
                }
            }

            return layer;
        }
    }
}
