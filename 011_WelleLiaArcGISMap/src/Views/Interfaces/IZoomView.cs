using Esri.ArcGISRuntime.UI.Controls;

namespace WelleLia.ArcGISMap.Views.Interfaces
{
    /// <summary>
    /// Defines method used by <see cref="IZoomView"/> to handle zoom actions in map.
    /// </summary>
    public interface IZoomView
    {
        /// <summary>
        /// The map view that zoom actions work on.
        /// </summary>
        MapView MapView { get; }
    }
}
