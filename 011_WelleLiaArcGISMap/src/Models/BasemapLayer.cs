using System.Drawing;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>A basemap the user can choose from the ribbon.</summary>
    public class BasemapLayer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string LayerUrl { get; set; }
        public string ServiceType { get; set; }
        public Image ThumbnailImg { get; set; }
    }
}
