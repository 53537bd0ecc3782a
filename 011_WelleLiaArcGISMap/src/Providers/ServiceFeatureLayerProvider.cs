/*
 * Turns a selection message into a feature layer backed by the service URL and loads it. Its
 * definition expression combines the layer's standard and custom filters. Unlike the tiled-layer
 * provider, it catches nothing, so a missing URL, cancellation or load failure reaches the caller
 * as an exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Helpers;

namespace WelleLia.ArcGISMap.Providers
{
    public class ServiceFeatureLayerProvider : IFeatureLayerProvider
    {
        public async Task<FeatureLayer> GetFeatureLayer(OperationalLayerSelectionMessage message, CancellationToken token)
        {
            if (string.IsNullOrEmpty(message.Layer.LayerUrl))
            {
                throw new Exception("LayerUrl for layer " + message.Layer.Name + " is not set.");
            }

            var featureLayer = new FeatureLayer(new Uri(message.Layer.LayerUrl))
            {
                Id = message.Layer.Id.ToString(),
                DefinitionExpression = GetLayerFilter(message)
            };

            token.ThrowIfCancellationRequested();
            // Loads through the TryLoadAsync helper with arguments 3 and 1, not through LoadAsync
            // directly.
            await featureLayer.TryLoadAsync(3, 1);

            return featureLayer;
        }

        /// <summary>
        /// A service layer has no shapefile table: always false.
        /// </summary>
        public bool TryLoadFeatureTable(string layerUrl, out ShapefileFeatureTable featureTable)
        {
            featureTable = null;
            return false;
        }

        /// <summary>
        /// If both filters are set, each is wrapped in parentheses and joined with AND. For
        /// example, LayerFilter "A=1 OR B=2" and CustomLayerFilter "C=3" give "(A=1 OR B=2) AND
        /// (C=3)". The parentheses keep the OR from binding to the AND. With only a custom filter,
        /// that filter is used on its own.
        /// </summary>
        private static string GetLayerFilter(OperationalLayerSelectionMessage message)
        {
            if (!string.IsNullOrEmpty(message.Layer.CustomLayerFilter))
            {
                return string.IsNullOrEmpty(message.Layer.LayerFilter)
                    ? message.Layer.CustomLayerFilter
                    : "(" + message.Layer.LayerFilter + ") AND (" + message.Layer.CustomLayerFilter + ")";
            }

            // The custom filter is empty here, so the standard filter is returned as is, even when
            // it is null or empty.
            return message.Layer.LayerFilter;
        }
    }
}
