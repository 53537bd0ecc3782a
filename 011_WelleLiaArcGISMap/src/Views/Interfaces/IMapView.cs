using System.Windows;
using System.Windows.Controls;
using Esri.ArcGISRuntime.UI.Controls;
using WelleLia.ArcGISMap.ViewModels;

namespace WelleLia.ArcGISMap.Views.Interfaces
{
    /// <summary>
    /// Defines contract for MapView and main <see cref="MapViewModel"/> for the page.
    /// </summary>
    public interface IMapView
    {
        /// <summary>
        /// Gets Cube Browser main view model <see cref="MapViewModel"/>.
        /// </summary>
        MapViewModel ViewModel { get; }
        /// <summary>
        /// Gets <see cref="MapView"/> - component from ArcGISRuntime.
        /// </summary>
        MapView MainMapView { get; }
        /// <summary>
        /// Gets indicator <see cref="ProgressBar"/> when layer is loading into map.
        /// </summary>
        ProgressBar LayerLoadingIndicator { get; }

        /// <summary>
        /// Gets small preview window <see cref="MapView"/>.
        /// </summary>
        MapView OverviewMapView { get; }

        /// <summary>
        /// Gets chart preview for point data.
        /// </summary>
        FrameworkElement DataPointChart { get; }
        /// <summary>
        /// Gets the popup window element.
        /// </summary>
        FrameworkElement PopupWindow { get; }
        /// <summary>
        /// Gets the control that manages map layers.
        /// </summary>
        MapLayerManagerControl MapManagerControl { get; }
    }
}
