using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Mapping;
using Esri.ArcGISRuntime.Symbology;
using Esri.ArcGISRuntime.UI;
using Esri.ArcGISRuntime.UI.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Commands;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.UI.Dialogs.BufferSelection;
using WelleLia.ArcGISMap.UI.Dialogs.FilterByAttribute;
using WelleLia.ArcGISMap.Views;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using WelleLia.CubeBrowser.Data.Map;
using Geometry = Esri.ArcGISRuntime.Geometry.Geometry;

namespace WelleLia.ArcGISMap.ViewModels
{
    /// <summary>
    /// The map page's main view model: holds the map, its operational layers and the cube's data
    /// points, and answers the messages the layer tree, the ribbon and the host send.
    /// </summary>
    public class MapViewModel : ViewModelBase
    {
        /// <summary>The scale at which the whole world fits the view.</summary>
        public const double WORLD_SCALE = 150000000;
        /// <summary>The closest zoom the zoom control allows.</summary>
        public const double CLOSEST_SCALE = 1000;
        /// <summary>Metres per screen pixel at 96 dpi.</summary>
        private const double METRES_PER_PIXEL = 0.0254 / 96;
        /// <summary>
        /// The map's picture in an export folder. Beside it go the legends, as the PowerPoint
        /// export tells them apart: Legend2 the sizes, Legend3 the data split, Popup the pop-up.
        /// </summary>
        public const string EXPORT_FILE = "_MapExport.png";
        /// <summary>How near a tap (in pixels) a feature is identified for the pop-up, and how many per layer.</summary>
        private const double IDENTIFY_TOLERANCE = 5;
        private const int IDENTIFY_MAXIMUM_RESULTS = 20;

        private readonly IMapController _mapController;
        private readonly GraphicsOverlay _dataOverlay = new GraphicsOverlay { Id = "Data" };
        private Dictionary<Graphic, MapDataPoint> _dataPointsCache = new Dictionary<Graphic, MapDataPoint>();
        private IMapShapeDrawingController _drawingController;
        private MapConfiguration _mapConfiguration;
        // Held by its interface: a field of the WPF control type would keep this class from
        // loading where WPF is missing (Mono).
        private Views.Interfaces.IMapView _view;
        private Geometry _selectedArea;
        private SelectionToolResult _selectionToolResult;
        private EGeometryType? _selectedTool;
        private ICommand _exportMapCommand;
        private ICommand _exportMapWithLegendCommand;

        public MapViewModel(IMapController mapController)
        {
            _mapController = mapController;
            Messenger.Default.Register<DataPointsDisplayCommand>(this, OnDataPointsDisplay);
            Messenger.Default.Register<OperationalLayersDisplayCommand>(this, message =>
            {
                OperationalLayers = message.Layers;
                Messenger.Default.Send(new UpdateOperationalLayersMessage(message.Layers));
            });
            Messenger.Default.Register<OperationalLayerSelectionMessage>(this, message => _ = ToggleOperationalLayerAsync(message));
            Messenger.Default.Register<SelectionToolMessage>(this, message => _ = SelectToolAsync(message.SelectedTool));
            Messenger.Default.Register<BasemapChangeCommand>(this, OnBasemapChange);
            Messenger.Default.Register<BufferSelectionDialogOpenMessage>(this, OpenBufferSelectionDialog);
            Messenger.Default.Register<BufferSelectionSettingsChangedEvent>(this, message => _ = DrawBufferAsync(message));
            Messenger.Default.Register<BufferRemoveEvent>(this, OnBufferRemove);
            Messenger.Default.Register<FilterByAttributeDialogOpenMessage>(this, OpenFilterByAttributeDialog);
            Messenger.Default.Register<LayerZoomMessage>(this, message => _ = ZoomToLayerAsync(message.Layer));
        }

        public Map Map { get; } = new Map();

        public ObservableCollection<OperationalLayer> OperationalLayers { get; private set; } = new ObservableCollection<OperationalLayer>();

        /// <summary>The data points on the map, with the graphic drawn for each.</summary>
        public IReadOnlyDictionary<Graphic, MapDataPoint> DataPoints => _dataPointsCache;

        public BasemapLayer Basemap { get; private set; }

        public ArcGISMapControl View
        {
            get => (ArcGISMapControl)_view;
            set
            {
                _view = value;
                var mapView = _view.MainMapView;
                mapView.Map = Map;
                if (!mapView.GraphicsOverlays.Contains(_dataOverlay))
                    mapView.GraphicsOverlays.Add(_dataOverlay);
                mapView.GeoViewTapped -= OnMapViewTapped;
                mapView.GeoViewTapped += OnMapViewTapped;
                // The drawing controller takes this view model from the locator, so it is
                // resolved once the view (and its sketch editor) is here.
                _drawingController = SimpleIoc.Default.GetInstance<IMapShapeDrawingController>();
                _drawingController.Configuration = MapConfiguration;
                Messenger.Default.Send(new ZoomLimitCalculationMessage { MinScale = WORLD_SCALE, MaxScale = CLOSEST_SCALE });
            }
        }

        public MapConfiguration MapConfiguration
        {
            get => _mapConfiguration;
            set
            {
                _mapConfiguration = value;
                SimpleIoc.Default.GetInstance<MapLayerViewModel>().Configuration = value;
                if (_drawingController != null)
                    _drawingController.Configuration = value;
                RaisePropertyChanged(nameof(MapConfiguration));
            }
        }

        public EGeometryType? SelectedTool
        {
            get => _selectedTool;
            set
            {
                _selectedTool = value;
                RaisePropertyChanged(nameof(SelectedTool));
            }
        }

        public SelectionToolResult SelectionToolResult
        {
            get => _selectionToolResult;
            set
            {
                _selectionToolResult = value;
                RaisePropertyChanged(nameof(SelectionToolResult));
            }
        }

        /// <summary>
        /// The area drawn with a selection tool; only the data points inside it stay visible, and
        /// their names are sent on in a <see cref="SelectionAreaMessage"/>. Null shows them all.
        /// </summary>
        public Geometry SelectedArea
        {
            get => _selectedArea;
            set
            {
                _selectedArea = value;
                _mapController.FilterDataLayer(_dataOverlay, value);
                Messenger.Default.Send(new SelectionAreaMessage(_dataOverlay.Graphics.Where(graphic => graphic.IsVisible).ToList()));
                RaisePropertyChanged(nameof(SelectedArea));
            }
        }

        public ICommand ExportMapCommand => _exportMapCommand ?? (_exportMapCommand =
            new AsyncDelegateCommand<(string, System.Drawing.Size, bool)>(parameters => ExportAsync(parameters, false), parameters => View != null));

        public ICommand ExportMapWithLegendCommand => _exportMapWithLegendCommand ?? (_exportMapWithLegendCommand =
            new AsyncDelegateCommand<(string, System.Drawing.Size, bool)>(parameters => ExportAsync(parameters, true), parameters => View != null));

        public async Task WorldZoomAsync()
        {
            var mapView = _view.MainMapView;
            await mapView.SetViewpointCenterAsync(new MapPoint(0, 0, SpatialReferences.WebMercator), WORLD_SCALE);
            Messenger.Default.Send(new ZoomScaleMessage { MapScale = WORLD_SCALE });
        }

        /// <summary>Centres on the visible data points at the scale that shows them all.</summary>
        public async Task AutoZoomAsync()
        {
            var points = _dataOverlay.Graphics.Where(graphic => graphic.IsVisible).Select(graphic => graphic.Geometry as MapPoint)
                .Where(point => point != null).ToList();
            if (points.Count == 0)
            {
                await WorldZoomAsync();
                return;
            }

            await ZoomToPointsAsync(points);
        }

        /// <summary>Centres on the points (Web Mercator) at the scale that shows them all.</summary>
        private async Task ZoomToPointsAsync(IList<MapPoint> points)
        {
            var mapView = _view.MainMapView;
            var minX = points.Min(p => p.X);
            var maxX = points.Max(p => p.X);
            var minY = points.Min(p => p.Y);
            var maxY = points.Max(p => p.Y);
            var scale = CalculateScaleToFit(maxX - minX, maxY - minY, mapView.ActualWidth, mapView.ActualHeight);
            await mapView.SetViewpointCenterAsync(new MapPoint((minX + maxX) / 2, (minY + maxY) / 2, SpatialReferences.WebMercator), scale);
            Messenger.Default.Send(new ZoomScaleMessage { MapScale = scale });
        }

        /// <summary>Zooms to a layer: to the full extent of its layer on the map, or to a buffer's shapes.</summary>
        private async Task ZoomToLayerAsync(OperationalLayer layer)
        {
            var geometries = layer is BufferOperationalLayer buffer
                ? _view.MainMapView.GraphicsOverlays.Where(overlay => overlay.Id == buffer.BufferSettings.BufferId.ToString())
                    .SelectMany(overlay => overlay.Graphics).Select(graphic => graphic.Geometry)
                : Map.OperationalLayers.Where(mapLayer => mapLayer.Id == layer.Id.ToString()).Select(mapLayer => (Geometry)mapLayer.FullExtent);
            var points = geometries.Where(geometry => geometry != null)
                .SelectMany(geometry => GeometryEngine.Project(geometry, SpatialReferences.WebMercator).Points).ToList();
            if (points.Count > 0)
                await ZoomToPointsAsync(points);
        }

        /// <summary>
        /// The scale at which an extent (in metres) fits a view (in pixels), with a tenth spare on
        /// each side, kept between <see cref="CLOSEST_SCALE"/> and <see cref="WORLD_SCALE"/>.
        /// </summary>
        public static double CalculateScaleToFit(double extentWidth, double extentHeight, double viewWidth, double viewHeight)
        {
            if (viewWidth <= 0 || viewHeight <= 0)
                return WORLD_SCALE;
            var scale = Math.Max(extentWidth / (viewWidth * METRES_PER_PIXEL), extentHeight / (viewHeight * METRES_PER_PIXEL)) * 1.2;
            return Math.Min(WORLD_SCALE, Math.Max(CLOSEST_SCALE, scale));
        }

        /// <summary>
        /// Gives each data point its symbol width from its total, as the size legend draws it: the
        /// symbol's area grows with the total (the largest total gets a circle of area 7850); the
        /// area-scaled size multiplies that area by AreaScaleFactor percent, the diameter-scaled
        /// size the diameter by RadiusScaleFactor percent; a fixed size gives every point the
        /// configured size. No symbol is narrower than 4.5.
        /// </summary>
        public static void ScaleDataPoints(IList<MapDataPoint> dataPoints, MapChartConfiguration configuration)
        {
            if (dataPoints.Count == 0)
                return;
            var maxTotal = dataPoints.Max(point => point.Total);
            foreach (var point in dataPoints)
            {
                double width;
                if (configuration.FixedSizeSelected)
                    width = configuration.Size ?? configuration.DefaultSymbolSize;
                else
                {
                    var area = maxTotal > 0 ? point.Total * 7850d / maxTotal : 0;
                    if (configuration.SizeType == EMapChartSizeType.Custom)
                        area *= configuration.AreaScaleFactor / 100 ?? 1;
                    width = 2 * Math.Sqrt(area / Math.PI);
                    if (configuration.SizeType == EMapChartSizeType.DiameterScaled)
                        width *= configuration.RadiusScaleFactor / 100 ?? 1;
                }
                point.PointWidth = Math.Max(4.5, width);
            }
        }

        /// <summary>Switches to a basemap; the map's layers are kept.</summary>
        public void SetBasemap(BasemapLayer basemap, MapCommandState state)
        {
            Messenger.Default.Send(new BasemapChangeCommand(basemap, state));
        }

        private void OnBasemapChange(BasemapChangeCommand command)
        {
            var projectionChanged = Basemap != null && command.Basemap != null && Basemap.ServiceType != command.Basemap.ServiceType;
            Basemap = command.Basemap;
            Map.Basemap = command.Basemap?.LayerUrl == null
                ? null
                : new Basemap(command.Basemap.ServiceType == "Vector Tiles"
                    ? (Layer)new ArcGISVectorTiledLayer(new Uri(command.Basemap.LayerUrl))
                    : new ArcGISTiledLayer(new Uri(command.Basemap.LayerUrl)));
            Messenger.Default.Send(new BasemapChangedEvent(projectionChanged, command.State));
        }

        private void OnDataPointsDisplay(DataPointsDisplayCommand command)
        {
            command.TotalSubscribers++;
            var cancelled = false;
            try
            {
                _mapController.ClearDataPoints(_dataOverlay, _dataPointsCache);
                if (command.MapDataPoints.Count > 0)
                {
                    ScaleDataPoints(command.MapDataPoints, MapConfiguration.MapChartConfig);
                    _dataPointsCache = _mapController.GenerateGraphicDataPoints(command.MapDataPoints, MapConfiguration, command.CancellationToken);
                    foreach (var graphic in _dataPointsCache.Keys)
                        _dataOverlay.Graphics.Add(graphic);
                    _mapController.DisplayLabels(_dataOverlay, command.MapDataPoints, MapConfiguration.MapChartConfig);
                    _mapController.FilterDataLayer(_dataOverlay, SelectedArea);
                }
                cancelled = command.CancellationToken.IsCancellationRequested;
            }
            catch (OperationCanceledException)
            {
                cancelled = true;
            }
            finally
            {
                command.CallBack?.Invoke(--command.TotalSubscribers);
            }
            Messenger.Default.Send(new DataPointsDisplayedEvent(cancelled, null));
        }

        /// <summary>
        /// A buffer chosen in the dialog is kept with the tab's buffer layers, joins the layer tree
        /// and is handed to the map as a new buffer.
        /// </summary>
        private void OpenBufferSelectionDialog(BufferSelectionDialogOpenMessage message)
        {
            using (var dialog = new BufferSelectionDialog(OperationalLayers, message.Layer, MapConfiguration.MeasurementSystem))
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                var settings = dialog.BufferSettings;
                MapConfiguration.BufferLayersConfiguration.BufferLayers.Add(settings);
                var layer = new BufferOperationalLayer(settings) { Id = settings.Id };
                OperationalLayers.Add(layer);
                Messenger.Default.Send(new UpdateOperationalLayersMessage(OperationalLayers));
                Messenger.Default.Send(new BufferSelectionSettingsChangedEvent(layer, true)
                {
                    BufferId = settings.BufferId,
                    BufferLayerName = settings.BufferLayerName,
                    BufferDistance = settings.BufferDistance,
                    BufferColor = settings.BufferColor,
                    OutlineColor = settings.OutlineColor,
                    OutlineWidth = settings.OutlineWidth
                });
            }
        }

        /// <summary>
        /// Draws a buffer in an overlay of its own, keyed by its BufferId (drawn again, it replaces
        /// the old one): around the features chosen for it, else around the features of its layer on
        /// the map that its where clause (all, when none) selects.
        /// </summary>
        private async Task DrawBufferAsync(BufferSelectionSettingsChangedEvent message)
        {
            var features = message.SelectedFeatures;
            if (features == null)
            {
                var layer = Map.OperationalLayers.FirstOrDefault(mapLayer => mapLayer.Id == message.LayerId) as FeatureLayer;
                features = layer == null
                    ? new Feature[0]
                    : await layer.FeatureTable.QueryFeaturesAsync(new QueryParameters
                    {
                        WhereClause = string.IsNullOrEmpty(message.WhereClauseExpression) ? "1=1" : message.WhereClauseExpression,
                        ReturnGeometry = true
                    });
            }
            RemoveBuffer(message.BufferId);
            _view.MainMapView.GraphicsOverlays.Add(CreateBufferOverlay(message, features, MapConfiguration.MeasurementSystem));
        }

        /// <summary>
        /// A buffer switched off loses its overlay; one removed from the tree (sent with its layer id)
        /// also leaves the operational layers, and the tree is built again without it.
        /// </summary>
        private void OnBufferRemove(BufferRemoveEvent message)
        {
            RemoveBuffer(message.BufferSettings.BufferId);
            if (message.LayerId == null)
                return;
            foreach (var layer in OperationalLayers.Where(layer => layer is BufferOperationalLayer && layer.Id == message.LayerId).ToList())
                OperationalLayers.Remove(layer);
            Messenger.Default.Send(new UpdateOperationalLayersMessage(OperationalLayers));
        }

        private void RemoveBuffer(Guid bufferId)
        {
            var overlays = _view.MainMapView.GraphicsOverlays;
            foreach (var overlay in overlays.Where(overlay => overlay.Id == bufferId.ToString()).ToList())
                overlays.Remove(overlay);
        }

        /// <summary>
        /// A buffer's overlay, with the BufferId as its id: a shape around each feature, or with
        /// DissolveBuffer one around them all, BufferDistance away in kilometres or miles (as the
        /// buffer dialog asks it), geodesic with UseGeodesicCurveType; filled with BufferColor,
        /// Transparent per cent see-through, and outlined with OutlineColor and OutlineWidth.
        /// </summary>
        public static GraphicsOverlay CreateBufferOverlay(BufferSelectionSettingsChangedEvent message, IEnumerable<Feature> features, EMeasurementSystem measurementSystem)
        {
            var overlay = new GraphicsOverlay { Id = message.BufferId.ToString() };
            var symbol = new SimpleFillSymbol
            {
                Style = SimpleFillSymbolStyle.Solid,
                Color = System.Drawing.Color.FromArgb(255 * (100 - message.Transparent) / 100, message.BufferColor),
                Outline = new SimpleLineSymbol { Style = SimpleLineSymbolStyle.Solid, Color = message.OutlineColor, Width = message.OutlineWidth }
            };
            var buffers = GeometryEngine.BufferGeodetic(features.Select(feature => feature.Geometry).Where(geometry => geometry != null),
                new[] { message.BufferDistance }, measurementSystem == EMeasurementSystem.Metric ? LinearUnits.Kilometers : LinearUnits.Miles,
                double.NaN, message.UseGeodesicCurveType ? GeodeticCurveType.Geodesic : GeodeticCurveType.ShapePreserving, message.DissolveBuffer);
            foreach (var buffer in buffers)
                overlay.Graphics.Add(new Graphic(buffer, new Dictionary<string, object> { { "Name", message.BufferLayerName } }, symbol));
            return overlay;
        }

        /// <summary>
        /// Opens the attribute filter on the layer's feature layer on the map (for vector tiles, the
        /// feature layer loaded behind them).
        /// </summary>
        private void OpenFilterByAttributeDialog(FilterByAttributeDialogOpenMessage message)
        {
            var mapLayer = Map.OperationalLayers.FirstOrDefault(layer => layer.Id == message.Layer.Id.ToString());
            if (mapLayer is ArcGISVectorTiledLayer)
                mapLayer = Map.OperationalLayers.FirstOrDefault(layer => layer.Id == message.Layer.BackGroundFeatureLayerId.ToString());
            if (mapLayer == null)
                return;
            using (var dialog = new FilterByAttributeDialog(mapLayer, message.Layer, message.IsCustomLayer))
                dialog.ShowDialog();
        }

        /// <summary>A tap on the map shows the features under it in the pop-up (an empty list hides it).</summary>
        private async void OnMapViewTapped(object sender, GeoViewInputEventArgs e)
        {
            var results = await ((MapView)sender).IdentifyLayersAsync(e.Position, IDENTIFY_TOLERANCE, false, IDENTIFY_MAXIMUM_RESULTS);
            Messenger.Default.Send(new PopUpContentLoadedMessage(CreatePopUpContentItems(results, OperationalLayers)));
        }

        /// <summary>
        /// The pop-up's pages for what a tap identified: one for each feature of a layer that has a
        /// pop-up, titled as the pop-up, with its attributes in their order under their aliases (all
        /// of a custom layer's, the visible ones of another layer's).
        /// </summary>
        public static IList<PopUpContentItem> CreatePopUpContentItems(IEnumerable<IdentifyLayerResult> results, IEnumerable<OperationalLayer> operationalLayers)
        {
            return (from result in results
                    let featureLayer = result.LayerContent as FeatureLayer
                    let layer = operationalLayers.FirstOrDefault(operationalLayer => operationalLayer.Id.ToString() == featureLayer?.Id)
                    where featureLayer != null && layer?.Popup != null
                    from feature in result.GeoElements.OfType<Feature>()
                    select new PopUpContentItem
                    {
                        Title = layer.Popup.Title,
                        Attributes = layer.Popup.Attributes.Where(attribute => attribute.IsVisible || layer is CustomOperationalLayer)
                            .OrderBy(attribute => attribute.SortOrder)
                            .ToDictionary(attribute => attribute.FieldAlias, attribute => feature.Attributes.TryGetValue(attribute.FieldName, out var value) ? value : null),
                        Feature = feature,
                        FeatureLayer = featureLayer
                    }).ToList();
        }

        private async Task ToggleOperationalLayerAsync(OperationalLayerSelectionMessage message)
        {
            try
            {
                await _mapController.ToggleOperationalLayerAsync(Map, message, CancellationToken.None, OperationalLayers);
            }
            catch (Exception exception)
            {
                Messenger.Default.Send(new LayerExceptionCommand(false));
                System.Diagnostics.Trace.TraceError("Map layer {0} not shown: {1}", message.Layer?.Name, exception.Message);
            }
        }

        private async Task SelectToolAsync(EGeometryType? tool)
        {
            SelectedTool = tool;
            SelectionToolResult = null;
            if (tool == null || _drawingController == null)
            {
                if (_drawingController != null && _drawingController.CancelDrawShapeCommand.CanExecute(null))
                    _drawingController.CancelDrawShapeCommand.Execute(null);
                return;
            }

            try
            {
                var geometry = await _drawingController.StartDrawShapeAsync(tool.Value);
                if (!tool.Value.DoesMeasurementOnly())
                    SelectedArea = geometry;
            }
            catch (TaskCanceledException)
            {
            }
        }

        /// <summary>
        /// Makes an export folder ready: created when missing, and emptied of an earlier export's
        /// pictures (the PowerPoint export places every legend it finds there). Returns the path of
        /// the map's picture in it.
        /// </summary>
        public static string PrepareExportFolder(string folder)
        {
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(folder, "*.png"))
                File.Delete(file);
            return Path.Combine(folder, EXPORT_FILE);
        }

        /// <summary>Writes the map into the folder given, and with the legend its legends and the pop-up shown.</summary>
        private Task ExportAsync((string Path, System.Drawing.Size Size, bool KeepAspectRatio) parameters, bool withLegend)
        {
            var mapFile = PrepareExportFolder(parameters.Path);
            FrameworkElement element = _view.MainMapView;
            var width = parameters.Size.Width;
            var height = parameters.Size.Height;
            if (parameters.KeepAspectRatio && element.ActualWidth > 0 && element.ActualHeight > 0)
            {
                var ratio = Math.Min(width / element.ActualWidth, height / element.ActualHeight);
                width = (int)(element.ActualWidth * ratio);
                height = (int)(element.ActualHeight * ratio);
            }

            SavePicture(element, width, height, mapFile);
            if (withLegend)
            {
                var legends = _view.MapManagerControl;
                foreach (var legend in new[] { (legends.DataSizeLegend, "Legend2.png"), (legends.DataSplitLegend, "Legend3.png"), (_view.PopupWindow, "Popup.png") })
                {
                    // Only what is on screen is drawn (a hidden legend or pop-up has no size).
                    if (legend.Item1.IsVisible && legend.Item1.ActualWidth > 0)
                        SavePicture(legend.Item1, (int)legend.Item1.ActualWidth, (int)legend.Item1.ActualHeight, Path.Combine(parameters.Path, legend.Item2));
                }
            }
            return Task.CompletedTask;
        }

        private static void SavePicture(FrameworkElement element, int width, int height, string file)
        {
            var bitmap = new RenderTargetBitmap(Math.Max(1, width), Math.Max(1, height), 96, 96, PixelFormats.Pbgra32);
            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
                context.DrawRectangle(new VisualBrush(element), null, new Rect(0, 0, width, height));
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(file))
                encoder.Save(stream);
        }
    }
}
