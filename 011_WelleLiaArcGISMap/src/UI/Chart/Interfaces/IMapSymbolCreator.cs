/*
 * Contract for chart symbols on map points: it creates a WPF element for a data point scaled
 * against a maximum, renders it, and converts it into a picture marker symbol, with a style
 * selector exposed.
 */
using System.Windows;
using Esri.ArcGISRuntime.Symbology;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.UI.Selectors;

namespace WelleLia.ArcGISMap.UI.Chart.Interfaces
{
    public interface IMapSymbolCreator
    {
        StyleSelector StyleSelector { get; }
        FrameworkElement CreateMapSymbol(MapDataPoint dataPoint, double max);
        void RenderMapSymbol(FrameworkElement chartElement);
        PictureMarkerSymbol GeneratePictureSymbol(FrameworkElement chartElement);
    }
}
