/*
 * Strategy contract that produces a picture marker symbol for one data point relative to a maximum
 * value.
 */
using Esri.ArcGISRuntime.Symbology;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.UI.Chart.Interfaces
{
    public interface ISymbolGeneratorStrategy
    {
        PictureMarkerSymbol GenerateSymbol(MapDataPoint dataPoint, double max);
    }
}
