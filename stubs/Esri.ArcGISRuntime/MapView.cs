// Stand-in for Esri.ArcGISRuntime.UI.Controls.MapView (ArcGIS Runtime SDK for .NET, not served):
// a plain WPF control that holds the map, overlays, sketch editor and scale; it draws nothing. A
// click raises GeoViewTapped; identify finds the features of the shown feature layers under a point.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Mapping;

[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/runtime/2013", "Esri.ArcGISRuntime.UI.Controls")]

namespace Esri.ArcGISRuntime.UI.Controls
{
    public class GeoViewInputEventArgs : EventArgs
    {
        public GeoViewInputEventArgs(Point position, MapPoint location)
        {
            Position = position;
            Location = location;
        }

        /// <summary>Where on the view, in pixels from its top left.</summary>
        public Point Position { get; }
        /// <summary>Where on the map; null while the view has no viewpoint.</summary>
        public MapPoint Location { get; }
    }

    public class MapView : Control
    {
        /// <summary>Metres per screen pixel at 96 dpi and scale 1.</summary>
        private const double METRES_PER_PIXEL = 0.0254 / 96;

        public Map Map { get; set; }
        public ObservableCollection<GraphicsOverlay> GraphicsOverlays { get; } = new ObservableCollection<GraphicsOverlay>();
        public SketchEditor SketchEditor { get; set; } = new SketchEditor();
        public bool IsAttributionTextVisible { get; set; } = true;
        public double MapScale { get; private set; } = double.NaN;

        public MapPoint Center { get; private set; }

        public event EventHandler<GeoViewInputEventArgs> GeoViewTapped;

        public Task<bool> SetViewpointScaleAsync(double scale)
        {
            MapScale = scale;
            return Task.FromResult(true);
        }

        public Task<bool> SetViewpointCenterAsync(MapPoint center, double scale)
        {
            Center = center;
            MapScale = scale;
            return Task.FromResult(true);
        }

        /// <summary>The map point under a view position: the centre is in the middle of the view, one pixel is the scale's metres.</summary>
        public MapPoint ScreenToLocation(Point screenPoint)
        {
            if (Center == null || double.IsNaN(MapScale))
                return null;
            var metres = MapScale * METRES_PER_PIXEL;
            return new MapPoint(Center.X + (screenPoint.X - ActualWidth / 2) * metres, Center.Y - (screenPoint.Y - ActualHeight / 2) * metres, Center.SpatialReference);
        }

        /// <summary>
        /// The features of each shown feature layer (top layer first) whose geometry, in the map's
        /// plane, contains the point or passes within the tolerance (in pixels) of it; a layer whose
        /// query fails gives its error instead.
        /// </summary>
        public async Task<IReadOnlyList<IdentifyLayerResult>> IdentifyLayersAsync(Point screenPoint, double tolerance, bool returnPopupsOnly, long maximumResultsPerLayer)
        {
            var results = new List<IdentifyLayerResult>();
            var location = ScreenToLocation(screenPoint);
            if (location == null || Map == null)
                return results;
            var reach = tolerance * MapScale * METRES_PER_PIXEL;
            var point = GeometryEngine.ToNts(location);
            foreach (var layer in Map.OperationalLayers.OfType<FeatureLayer>().Where(layer => layer.IsVisible && layer.FeatureTable != null).Reverse().ToList())
            {
                try
                {
                    var features = await layer.FeatureTable.QueryFeaturesAsync(new QueryParameters
                        { WhereClause = string.IsNullOrEmpty(layer.DefinitionExpression) ? "1=1" : layer.DefinitionExpression, ReturnGeometry = true });
                    var hits = features.Where(feature => feature.Geometry != null && GeometryEngine.ToNts(GeometryEngine.Project(feature.Geometry, location.SpatialReference)).IsWithinDistance(point, reach))
                        .Take((int)Math.Min(maximumResultsPerLayer, int.MaxValue)).ToList();
                    if (hits.Count > 0)
                        results.Add(new IdentifyLayerResult(layer, hits));
                }
                catch (Exception exception)
                {
                    results.Add(new IdentifyLayerResult(layer, new Feature[0], exception));
                }
            }
            return results;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            var position = e.GetPosition(this);
            GeoViewTapped?.Invoke(this, new GeoViewInputEventArgs(position, ScreenToLocation(position)));
        }
    }
}
