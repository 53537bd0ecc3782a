/*
 * Contract for removing a custom layer, given by its configuration, from a map.
 */
using Esri.ArcGISRuntime.Mapping;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Providers
{
    public interface IFeatureLayerRemover
    {
        void RemoveLayerFromSystem(Map map, CustomLayerConfiguration layerToremove);
    }
}
