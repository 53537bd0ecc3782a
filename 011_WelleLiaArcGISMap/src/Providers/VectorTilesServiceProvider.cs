/*
 * Builds a vector tiled layer from the message's LayerUrl, sets its Id from the layer's Id, and
 * loads it before returning it. Unlike the map-tiles provider, it writes any exception to the
 * console and rethrows it. Callers therefore see every failure, including a missing URL and
 * cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;

namespace WelleLia.ArcGISMap.Providers
{
    public class VectorTilesServiceProvider : IVectorTilesProvider
    {
        public async Task<ArcGISVectorTiledLayer> GetVectorLayer(OperationalLayerSelectionMessage message, CancellationToken token)
        {
            try
            {
                if (string.IsNullOrEmpty(message.Layer.LayerUrl))
                {
                    throw new Exception("LayerUrl for layer " + message.Layer.Name + " is not set.");
                }

                var vectorLayer = new ArcGISVectorTiledLayer(new Uri(message.Layer.LayerUrl))
                {
                    Id = message.Layer.Id.ToString()
                };

                // Cancellation is checked only before the load starts.
                token.ThrowIfCancellationRequested();
                await vectorLayer.LoadAsync();

                return vectorLayer;
            }
            catch (Exception e)
            {                
                Console.WriteLine(e);
                throw;
            }
        }
    }
}
