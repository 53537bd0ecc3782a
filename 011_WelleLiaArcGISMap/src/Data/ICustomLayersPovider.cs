using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Data
{
    /// <summary>
    /// Loads and saves the user's custom layers. Load returns null when nothing is saved yet.
    /// </summary>
    public interface ICustomLayersPovider
    {
        CustomLayersConfiguration LoadCustomLayersConfiguration();

        void SaveCustomLayersConfiguration(CustomLayersConfiguration customLayersConfiguration);
    }
}
