/*
 * Builds ArcGIS feature layers from shapefiles. GetFeatureLayer checks the layer name, opens the
 * shapefile at LayerUrl, and resolves an ISymbolProvider from the injected Unity container. It
 * returns a FeatureLayer whose Id and renderer come from the message's layer. TryLoadFeatureTable
 * opens a shapefile synchronously and reports success instead of throwing.
 */
using System.Threading;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Mapping;
using System;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Symbology;
using Unity;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.Providers
{
    public class FileFeatureLayerProvider : IFeatureLayerProvider
    {
        /// <summary>
        /// Unity fills this property after construction, so GetFeatureLayer must not run before the
        /// container has built up the object.
        /// </summary>
        [Dependency]
        public IUnityContainer IocContainer { get; set; }

        public async Task<FeatureLayer> GetFeatureLayer(OperationalLayerSelectionMessage message,
            CancellationToken token)
        {
            if (string.IsNullOrEmpty(message.Layer.FullName))
            {
                throw new Exception("FullName for layer " + message.Layer.Name + " is not set.");
            }

            ShapefileFeatureTable shapefileFeatureTable;
            try
            {
                shapefileFeatureTable = await ShapefileFeatureTable.OpenAsync(message.Layer.LayerUrl);
            }
            catch (Exception ex)
            {
                // Every failure to open the shapefile is wrapped, so callers see a single
                // exception type that carries the layer.
                throw new CustomLayerNotLoadedException(message.Layer, ex);
            }

            var symbolProvider = IocContainer.Resolve<ISymbolProvider>();
            // For a layer that is not a CustomOperationalLayer, GetSymbol receives null as its
            // configuration.
            var customLayer = message.Layer as CustomOperationalLayer;
            var renderer =
                new SimpleRenderer(symbolProvider.GetSymbol(customLayer?.SymbologyConfiguration));

            return new FeatureLayer(shapefileFeatureTable) { Id = message.Layer.Id.ToString(), Renderer = renderer };
        }

        public bool TryLoadFeatureTable(string layerUrl, out ShapefileFeatureTable featureTable)
        {
            try
            {
                // Waiting on Result blocks the caller, and failures surface here as exceptions,
                // which the catch turns into false with a null table.
                featureTable = ShapefileFeatureTable.OpenAsync(layerUrl).Result;
                return featureTable != null;
            }
            catch (Exception)
            {
                featureTable = null;
                return false;
            }
        }
    }
}
