using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace Jallalin.ZalnoZa
{
    /// <summary>
    /// Where the map's custom layers configuration is kept between sessions (TabPanel loads it when
    /// the map view is built).
    /// </summary>
    public interface ICustomLayersPovider
    {
        CustomLayersConfiguration LoadCustomLayersConfiguration();

        void SaveCustomLayersConfiguration(CustomLayersConfiguration customLayersConfiguration);
    }
}
