/*
 * Hosts the ArcGIS map user control that a MapViewModel drives through the IMapView interface.
 * When the data context becomes a MapViewModel, the control stores it and registers itself as that
 * view model's view. The view model then reaches the map views, loading bar, layer manager, chart
 * and pop-up elements through the explicit interface members. Setting MapConfiguration moves the
 * chart-config change subscription to the new configuration and passes it to the pie and bar style
 * selectors. Zoom and export calls run on the UI dispatcher, and key presses are broadcast through
 * the default messenger.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using WelleLia.ArcGISMap.Commands;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.ArcGISMap.Views.Interfaces;
using WelleLia.ArcGISMap.UI.Selectors;
using Esri.ArcGISRuntime.UI.Controls;

namespace WelleLia.ArcGISMap.Views
{
    /// <summary>
    /// Interaction logic for ArcGISMapControl.xaml
    /// </summary>
    public partial class ArcGISMapControl : IMapView
    {
        /// <summary>
        /// The view model.
        /// </summary>
        public MapViewModel ViewModel { get; private set; }

        /// <summary>
        /// These explicit implementations give the view model the elements named in XAML, but only
        /// when it holds this control as an IMapView.
        /// </summary>
        MapView IMapView.MainMapView => MainMapView;
        ProgressBar IMapView.LayerLoadingIndicator => LayerLoadingIndicator;
        MapView IMapView.OverviewMapView => OverviewMapView;
        MapLayerManagerControl IMapView.MapManagerControl => MapManagerControl;

        private MapZoomControl MapZoomControl => MapNavigationControl;

        /// <summary>
        /// Returns the element that matches the configured chart type, and falls back to PieChart
        /// for any other type. ViewModel, MapConfiguration and MapChartConfig must all be set,
        /// since none of them is checked for null.
        /// </summary>
        FrameworkElement IMapView.DataPointChart
        {
            get
            {
                if (ViewModel.MapConfiguration.MapChartConfig.ChartType == EMapPointChartType.PieChart)
                {
                    return PieChart;
                }

                if (ViewModel.MapConfiguration.MapChartConfig.ChartType == EMapPointChartType.BarChart)
                {
                    return BarChart;
                }

                if (ViewModel.MapConfiguration.MapChartConfig.ChartType == EMapPointChartType.Symbol)
                {
                    return Symbol;
                }

                return PieChart;
            }
        }

        FrameworkElement IMapView.PopupWindow => PopupControl;

        /// <summary>
        /// Reading or writing this requires a MapViewModel to have arrived as data context first,
        /// because ViewModel is null until then.
        /// </summary>
        public MapConfiguration MapConfiguration
        {
            get => ViewModel.MapConfiguration;
            set
            {
                
                // Unsubscribe from any old configuration
                if (ViewModel.MapConfiguration?.MapChartConfig != null)
                {
                    // Detaching first stops the old configuration from collapsing this control's
                    // charts after it has been replaced.
                    ViewModel.MapConfiguration.MapChartConfig.PropertyChanged -= MapChartConfigOnPropertyChanged;
                }
                
                ViewModel.MapConfiguration = value;

                // With a null value, both style selectors keep the previous chart configuration.
                if (value != null)
                {
                    // change chart type in selector
                    if (PieChart.TryFindResource("PieStyleSelector") is PieStyleSelector pieStyleSelector)
                    {
                        pieStyleSelector.Configuration = value.MapChartConfig;
                    }

                    if (BarChart.TryFindResource("BarStyleSelector") is BarStyleSelector barStyleSelector)
                    {
                        barStyleSelector.Configuration = value.MapChartConfig;
                    }
                }

                // Subscribe
                if (ViewModel.MapConfiguration?.MapChartConfig != null)
                {
                    ViewModel.MapConfiguration.MapChartConfig.PropertyChanged += MapChartConfigOnPropertyChanged;
                }
            }
        }
        

        public ArcGISMapControl()
        {
            InitializeComponent();

            MapNavigationControl.MapView = MainMapView;
            ScaleLineControl.MapView = MainMapView;
            // The layer tree and legends, the pop-up and the zoom buttons show the locator's shared
            // view models; the zoom control hands itself to its view model when this is set.
            var viewModelLocator = new ViewModelLocator();
            MapManagerControl.DataContext = viewModelLocator.MapLayer;
            PopupControl.DataContext = viewModelLocator.PopUp;
            MapNavigationControl.DataContext = viewModelLocator.Zoom;
            this.Unloaded += (sender, args) =>
            {
                // Dispose of viewmodel to remove reference to this view,
                // allowing garbage collection.
                ViewModelLocator.Cleanup();
            };
        }

        /// <summary>
        /// Sets <see cref="MapViewModel.SelectedArea"/> of <see cref="ViewModel"/> to null.
        /// </summary>
        public void ClearSelectedArea()
        {
            ViewModel.SelectedArea = null;
        }

        /// <summary>
        /// Zooms to the visible layer's full extent.
        /// </summary>
        public void WorldZoom()
        {
            // InvokeAsync queues the zoom on the UI thread and returns at once, so the caller can
            // neither wait for the zoom nor see its failures.
            Dispatcher.InvokeAsync(() => ViewModel.WorldZoomAsync());
        }

        /// <summary>
        /// Zooms to the visible layer's (visible) data extent.
        /// </summary>
        public void AutoZoom()
        {
            Dispatcher.InvokeAsync(() => ViewModel.AutoZoomAsync());
        }

        /// <summary>
        /// Exports the current map view.
        /// Executes <paramref name="withLegend"/> - ? <see cref="MapViewModel.ExportMapWithLegendCommand"/> : <see cref="MapViewModel.ExportMapCommand"/>.
        /// </summary>
        public Task ExportMapAsync(string path, System.Drawing.Size drawSize, bool keepAspectRatio, bool withLegend)
        {
            if (withLegend)
            {
                // Invoke runs the lambda on the UI thread and returns its Task, so the caller can
                // await the export. If the command is not an AsyncDelegateCommand over this tuple
                // type, the cast throws InvalidCastException.
                return Dispatcher.Invoke(async () => await ((AsyncDelegateCommand<(string, System.Drawing.Size, bool)>)ViewModel.ExportMapWithLegendCommand).ExecuteAsync((path, drawSize, keepAspectRatio)));
            }

            return Dispatcher.Invoke(async () => await ((AsyncDelegateCommand<(string, System.Drawing.Size, bool)>)ViewModel.ExportMapCommand).ExecuteAsync((path, drawSize, keepAspectRatio)));
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A data context of any other type is ignored, and the previous view model stays in
            // use.
            if (e.NewValue is MapViewModel viewModel)
            {
                ViewModel = viewModel;
                ViewModel.View = this;
            }
        }

        private void MapChartConfigOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a ChartType change collapses all three charts, so no chart stays visible for
            // the old type; changes to other properties are ignored.
            if (e.PropertyName.Equals(nameof(ViewModel.MapConfiguration.MapChartConfig.ChartType)))
            {
                PieChart.Visibility =
                    BarChart.Visibility =
                        Symbol.Visibility =
                            Visibility.Collapsed;
            }
        }
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Sends the raw key event to every messenger recipient registered for KeyEventArgs.
            Messenger.Default.Send(e);
        }
    }
}
