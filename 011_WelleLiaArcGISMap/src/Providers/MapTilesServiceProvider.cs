/*
 * Builds a tiled map layer from the URL in the selection message, uses the layer's Id as its Id,
 * and loads it before returning it. Every failure shows its message in a message box and makes the
 * method return null instead of throwing. That includes a missing URL, a malformed URI, a load
 * error and cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Providers
{
    internal class MapTilesServiceProvider : IMapTilesLayerProvider
    {
        public async Task<ArcGISTiledLayer> GetMapTileslayer(OperationalLayerSelectionMessage message, CancellationToken token)
        {
            try
            {
                // Thrown inside the try, so a missing URL also ends in a message box and a null
                // result.
                if (string.IsNullOrEmpty(message.Layer.LayerUrl))
                {
                    throw new Exception("LayerUrl for layer " + message.Layer.Name + " is not set.");
                }

                var baseLayer = new ArcGISTiledLayer(new Uri(message.Layer.LayerUrl))
                {
                    Id = message.Layer.Id.ToString()
                };

                // Cancellation is checked only once, before loading, and the resulting
                // OperationCanceledException is caught below like any other error.
                token.ThrowIfCancellationRequested();
                await baseLayer.LoadAsync();

                return baseLayer;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }
    }
}
