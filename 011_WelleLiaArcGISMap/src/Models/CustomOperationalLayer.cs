/*
 * Turns a saved custom layer configuration into a map layer model by copying its fields one for
 * one onto the layer. Type is set to Operational, and the numeric SortOrder is kept as text.
 */
using WelleLia.ArcGISMap.Enums;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>
    /// A layer the user loaded from a shapefile (<see cref="CustomLayerConfiguration"/>). Its
    /// LayerUrl is the file's path.
    /// </summary>
    public class CustomOperationalLayer : OperationalLayer
    {
        public CustomOperationalLayer(CustomLayerConfiguration configuration)
        {
            Id = configuration.Id;
            Name = configuration.Name;
            Type = ELayerType.Operational;
            ParentId = configuration.ParentId;
            // The layer holds SortOrder as a string, so for example 10 becomes "10", which comes
            // before "9" when compared as text.
            SortOrder = configuration.SortOrder.ToString();
            LayerUrl = configuration.LayerUrl;
            LabelVisible = configuration.LabelVisible;
            LegendVisible = configuration.LegendVisible;
            LabelsDeclaration = configuration.LabelsDeclaration;
            Popup = configuration.Popup;
            IsLoadable = configuration.IsLoadable;
            SymbologyConfiguration = configuration.SymbologyConfiguration;
        }

        public bool IsLoadable { get; set; }
        public SymbologyConfiguration SymbologyConfiguration { get; set; }
    }
}
