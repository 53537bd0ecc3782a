/*
 * Groups of map settings: chart, palette, legend, general and custom layers.
 */
namespace WelleLia.ArcGISMap.Enums
{
    public enum EMapOption
    {
        Chart,
        ChartPalette,
        ChartLegend,
        General,
        CustomLayers
    }
}
