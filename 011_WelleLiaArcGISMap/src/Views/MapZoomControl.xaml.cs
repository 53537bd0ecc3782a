/*
 * A zoom buttons control that exposes the map it acts on as a MapView dependency property. It
 * registers itself as the view of a ZoomViewModel data context.
 */
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.ArcGISMap.Views.Interfaces;
using System.Windows;
using Esri.ArcGISRuntime.UI.Controls;

namespace WelleLia.ArcGISMap.Views
{
    /// <summary>
    /// Interaction logic for MapZoomControl.xaml
    /// </summary>
    public partial class MapZoomControl : IZoomView
    {
        public MapZoomControl()
        {
            InitializeComponent();
        }

        public MapView MapView
        {
            get { return (MapView)this.GetValue(MapViewProperty); }
            set { this.SetValue(MapViewProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so the value stays null until the host sets it.
        /// </summary>
        public static DependencyProperty MapViewProperty = DependencyProperty.Register("MapView", typeof(MapView), typeof(MapZoomControl));

        private void MapZoomControl_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is ZoomViewModel zoomViewModel)
            {
                zoomViewModel.View = this;
            }
        }
    }
}
