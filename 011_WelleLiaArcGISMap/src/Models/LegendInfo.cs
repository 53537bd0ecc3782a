using System.Windows.Media;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>An entry of the data split legend: a split item and its colour swatch.</summary>
    public class LegendInfo
    {
        public string Name { get; set; }
        public ImageSource Symbol { get; set; }
    }
}
