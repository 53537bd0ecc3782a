/*
 * Removes a configured custom layer from the map by finding the operational layer whose Id equals
 * the configuration's Id as a string. If one is found, it writes a one-byte marker file at the
 * layer path with "shp" replaced by "rem".
 */
using System.Linq;
using Esri.ArcGISRuntime.Mapping;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using System.IO;

namespace WelleLia.ArcGISMap.Providers
{
    public class CustomFeatureLayerRemover : IFeatureLayerRemover
    {
        public void RemoveLayerFromSystem(Map map, CustomLayerConfiguration layerToRemove)
        {
            // The Id match works because FileFeatureLayerProvider sets each FeatureLayer Id to the
            // layer's Id.ToString().
            var layer = map.OperationalLayers.FirstOrDefault(c => c.Id == layerToRemove.Id.ToString());
            if (layer == null)
            {
                return;
            }

            map.OperationalLayers.Remove(layer);
            // Replace swaps every "shp" in the path, not only the extension.
            File.WriteAllBytes(layerToRemove.LayerUrl.Replace("shp", "rem"), new byte[]{1});
        }
    }
}
