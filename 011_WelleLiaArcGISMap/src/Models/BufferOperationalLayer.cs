using WelleLia.ArcGISMap.Enums;
using WelleLia.CubeBrowser.Data.Configuration.BufferLayers;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>A buffer drawn around selected features, with the settings it was drawn from.</summary>
    public class BufferOperationalLayer : OperationalLayer
    {
        public BufferOperationalLayer(BufferSettings bufferSettings)
        {
            BufferSettings = bufferSettings;
            Name = bufferSettings.BufferLayerName;
            Type = ELayerType.Operational;
        }

        public BufferSettings BufferSettings { get; }
    }
}
