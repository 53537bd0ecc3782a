using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using GalaSoft.MvvmLight.Messaging;
using Jallalin.ZalnoZa.Auth.Business;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Properties;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.ArcGISMap.Views;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using WelleLia.CubeBrowser.Data.Map;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// The map data view: hosts the WPF map control of WelleLia.ArcGISMap in an ElementHost.
    /// Where WPF cannot load (Mono), the constructor throws and the program goes on without it.
    /// </summary>
    internal class ArcGisMapView : global::Jallalin.ZalnoZa.DataView.DataView, IPowerPointExportable
    {
        private readonly IMapManager _mapManager;
        // The map control and its view model are held as object: fields of their types would keep
        // this class from loading where WPF is missing (Mono), and the program goes on without it.
        private object _mapControl;
        private object _viewModel;
        private CancellationTokenSource _reloadCancellation = new CancellationTokenSource();
        private List<string> _matches = new List<string>();
        private int _selectedMatch = -1;
        private DataManager _manager;
        private CustomLayersConfiguration _customLayersConfiguration;

        public ArcGisMapView(IMapManager mapManager)
        {
            _mapManager = mapManager;
            CreateMapControl();
            Messenger.Default.Register<DataPointsDisplayedEvent>(this, OnDataPointsDisplayed);
            Messenger.Default.Register<CustomLayersInitMessage>(this, message => SendLayers(MapConfiguration, CustomLayersConfiguration));
        }

        /// <summary>Kept apart from the constructor: only this method names the WPF types.</summary>
        private void CreateMapControl()
        {
            var viewModel = new ViewModelLocator().Main;
            var mapControl = new ArcGISMapControl { DataContext = viewModel };
            this.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = mapControl });
            _viewModel = viewModel;
            _mapControl = mapControl;
            // The basemaps the map lists among its layers.
            Basemaps = viewModel.OperationalLayers.Where(layer => layer.Type == ELayerType.Basemap)
                .Select(layer => new BasemapLayer { Id = layer.Id, Name = layer.Name, LayerUrl = layer.LayerUrl, ServiceType = layer.ServiceType }).ToList();
        }

        private ArcGISMapControl MapControl => (ArcGISMapControl)_mapControl;

        private MapViewModel ViewModel => (MapViewModel)_viewModel;

        /// <summary>The data the map shows: each time it changes, its places are drawn anew.</summary>
        public DataManager Manager
        {
            get => _manager;
            set
            {
                if (_manager != null)
                    _manager.DataChanged -= Manager_DataChanged;
                _manager = value;
                IsMapDataAndLayersLoaded = false;
                if (_manager != null)
                    _manager.DataChanged += Manager_DataChanged;
            }
        }

        /// <summary>The tab's map settings; the custom layers and the tab's buffer layers are handed to the map with them.</summary>
        public WelleLia.CubeBrowser.Data.Configuration.MapConfiguration MapConfiguration
        {
            get => MapControl.MapConfiguration;
            set
            {
                MapControl.MapConfiguration = value;
                SendLayers(value, CustomLayersConfiguration);
            }
        }

        /// <summary>
        /// The custom layers the Custom layers form edits (TabPanel's, loaded at start, saved at exit), set once:
        /// every tab's map shows them, and they are sent to the map again each time they change.
        /// </summary>
        public CustomLayersConfiguration CustomLayersConfiguration
        {
            get => _customLayersConfiguration;
            set
            {
                _customLayersConfiguration = value;
                value.PropertyChanged += (sender, args) => SendLayers(MapConfiguration, value);
            }
        }

        /// <summary>
        /// Hands the map its custom layers, which the tab's settings take (the layer tree finds and removes
        /// custom layers there), and the tab's buffer layers.
        /// </summary>
        internal static void SendLayers(WelleLia.CubeBrowser.Data.Configuration.MapConfiguration configuration, CustomLayersConfiguration customLayers)
        {
            configuration.CustomLayersConfiguration = customLayers;
            var layers = new OperationalLayer[] { new CustomOperationalLayer(customLayers.CustomLayerHeader) { Type = ELayerType.Folder } }
                .Concat(customLayers.CustomLayers.Select(layer => new CustomOperationalLayer(layer)))
                .Concat(configuration.BufferLayersConfiguration.BufferLayers.Select(buffer => new BufferOperationalLayer(buffer) { Id = buffer.Id }));
            Messenger.Default.Send(new OperationalLayersDisplayCommand(new ObservableCollection<OperationalLayer>(layers)));
        }

        /// <summary>
        /// The layer tree of the older map model (DataView/MapEssentials), keyed by Guid like the
        /// map settings' default layer visibility; the ArcGIS map's own layers are in Layers.
        /// </summary>
        internal MapEssentials.MapLayerList MapLayers { get; } = new MapEssentials.MapLayerList();

        /// <summary>Set when the layers must be chosen again for the next data (e.g. another tab).</summary>
        public bool NeedSelectLayers { get; set; }

        public EMapLoadingStatus MapLoadingStatus { get; private set; } = EMapLoadingStatus.None;

        public bool IsMapDataAndLayersLoaded { get; private set; }

        public bool IsMapDrawingInProgress { get; private set; }

        /// <summary>The basemaps to choose from, filled from the map when the view is created.</summary>
        public IList<BasemapLayer> Basemaps { get; set; }

        public BasemapLayer SelectedBasemap => ViewModel.Basemap;

        public EGeometryType? SelectedMapTool => ViewModel.SelectedTool;

        public ObservableCollection<OperationalLayer> Layers => ViewModel.OperationalLayers;

        public double MapScale
        {
            get => ((WelleLia.ArcGISMap.Views.Interfaces.IMapView)MapControl).MainMapView.MapScale;
            set => ((WelleLia.ArcGISMap.Views.Interfaces.IMapView)MapControl).MainMapView.SetViewpointScaleAsync(value);
        }

        /// <summary>Where the pop-up stands on the map, in pixels from the map's top left.</summary>
        public System.Windows.Point PopupWindowLocation
        {
            get
            {
                var popup = ((WelleLia.ArcGISMap.Views.Interfaces.IMapView)MapControl).PopupWindow;
                return popup.TranslatePoint(new System.Windows.Point(0, 0), MapControl);
            }
        }

        /// <summary>Signs in to the map services with the user's web API token.</summary>
        public async Task ConnectToArcGisPortalAsync()
        {
            try
            {
                await _mapManager.AuthenticateAsync(AuthServer.Instance.GetAuthToken(), Settings.Default.CoreApiURL);
            }
            catch (Exception exception)
            {
                ErrorCatcher.FeedBackException(exception, "Map services not connected.");
            }
        }

        /// <summary>Cancels the data points being drawn; the next display starts afresh.</summary>
        public void CancelReload()
        {
            _reloadCancellation.Cancel();
            _reloadCancellation = new CancellationTokenSource();
            IsMapDrawingInProgress = false;
        }

        /// <summary>
        /// Draws data points on the map. The map view model sizes and draws them; the status
        /// follows until every receiver is done.
        /// </summary>
        public void DisplayDataPoints(List<MapDataPoint> dataPoints)
        {
            CancelReload();
            IsMapDrawingInProgress = true;
            MapLoadingStatus = EMapLoadingStatus.Started;
            Messenger.Default.Send(new DataPointsDisplayCommand(dataPoints, _reloadCancellation.Token, pending =>
            {
                if (pending == 0)
                    MapLoadingStatus = dataPoints.Count > 0 ? EMapLoadingStatus.DataLoaded : EMapLoadingStatus.NoDataLoaded;
            }));
            _matches = dataPoints.Select(point => point.GeographicalEntity?.Name).Where(name => name != null).ToList();
        }

        /// <summary>The map asks for the places' locations with its tab's data while it is shown.</summary>
        public override void ActiveViewChanged()
        {
            if (Manager != null)
                Manager.FetchGeoPackages = Active;
        }

        /// <summary>
        /// Raised on a worker thread; the map is drawn on the GUI thread, through the map control's
        /// dispatcher, which reaches it also while the view (created hidden) has no window handle.
        /// </summary>
        private void Manager_DataChanged(object source, DataChangedArgs args)
        {
            MapControl.Dispatcher.BeginInvoke(new Action(() => DisplayDataPoints(CreateDataPoints((DataManager)source))));
        }

        /// <summary>
        /// The table's places as map points: each column of the result table (its members other
        /// than the measure, e.g. a country) is a point at the latitude and longitude the geo
        /// request answered for the same members, and each row (the data split, e.g. a year) a
        /// series holding the first measure's value there. Totals, empty cells, places without
        /// a location and places whose cells are all empty are left out.
        /// </summary>
        internal static List<MapDataPoint> CreateDataPoints(DataManager manager)
        {
            var points = new List<MapDataPoint>();
            var table = manager.ResultTable;
            var geoRequest = manager.InputGeoDataRequest;
            if (table == null || geoRequest?.Result == null || manager.Datas.Count == 0)
                return points;
            // The geo answer has no rows but the measure's: one latitude and one longitude a place,
            // in each measure's own table (the two share a clone id, so not in the output tables).
            var geo = geoRequest.Result;
            var locations = new Dictionary<string, float[]>();
            for (int x = 0; x < geo.ColDim.IndexCount; x++)
                locations[PlaceName(geo.ColDim, x)] = new[] { geo.Tables[MeasureField.Latitude.Id][x, 0], geo.Tables[MeasureField.Longitude.Id][x, 0] };

            var measure = (MeasureField)manager.Datas[0];
            for (int x = 0; x < table.ColDim.IndexCount; x++)
            {
                var measureOfColumn = MeasureOf(table.ColDim, x);
                if (IsTotal(table.ColDim, x) || (measureOfColumn != null && measureOfColumn != measure)
                    || !locations.TryGetValue(PlaceName(table.ColDim, x), out var location) || float.IsNaN(location[0]) || float.IsNaN(location[1]))
                    continue;
                var point = new MapDataPoint
                {
                    GeographicalEntity = new GeographicalEntity { Name = PlaceName(table.ColDim, x) },
                    GeoPoint = new GeoPoint(location[1], location[0]),
                    DataValueType = measure.Caption
                };
                for (int y = 0; y < table.RowDim.IndexCount; y++)
                {
                    var measureOfRow = MeasureOf(table.RowDim, y);
                    if (IsTotal(table.RowDim, y) || float.IsNaN(table[x, y]) || (measureOfRow != null && measureOfRow != measure))
                        continue;
                    var series = new MapDataSeries { DataPoint = point, Value = table[x, y], DataSeriesIndex = y };
                    for (int level = 0; level < table.RowDim.LevelCount; level++)
                        if (!(table.RowDim.AxisList[level].Item is MeasureInterfaceSplitField) && table.RowDim[level, y]?.Item != null)
                            series.DataSplitFields.Add(new MapDataSplitField { Name = table.RowDim.AxisList[level].Item.Caption, Value = table.RowDim[level, y].Item.Caption });
                    point.DataSeries.Add(series);
                }
                point.Total = (float)point.DataSeries.Sum(series => series.Value);
                point.AllDataSeriesCount = table.RowDim.IndexCount;
                if (point.DataSeries.Count > 0)
                    points.Add(point);
            }
            return points;
        }

        /// <summary>The captions of a column's members other than the measure, e.g. "Norway".</summary>
        private static string PlaceName(DataDimension<SplitItem, MemberItem> dimension, int index) =>
            string.Join(" / ", Enumerable.Range(0, dimension.LevelCount)
                .Where(level => !(dimension.AxisList[level].Item is MeasureInterfaceSplitField))
                .Select(level => dimension[level, index].Item.Caption));

        private static MeasureField MeasureOf(DataDimension<SplitItem, MemberItem> dimension, int index) =>
            Enumerable.Range(0, dimension.LevelCount).Where(level => dimension.AxisList[level].Item is MeasureInterfaceSplitField)
                .Select(level => (dimension[level, index].Item.MemberField as MemberMeasureFieldProxy)?.MeasureField).FirstOrDefault();

        private static bool IsTotal(DataDimension<SplitItem, MemberItem> dimension, int index) =>
            Enumerable.Range(0, dimension.LevelCount).Any(level => dimension[level, index]?.Item?.Total == true);

        private void OnDataPointsDisplayed(DataPointsDisplayedEvent evt)
        {
            IsMapDrawingInProgress = false;
            IsMapDataAndLayersLoaded = !evt.OperationCancelled;
        }

        public Task ExportMapAsync(string path, System.Drawing.Size drawSize, bool keepAspectRatio, bool withLegend)
        {
            return MapControl.ExportMapAsync(path, drawSize, keepAspectRatio, withLegend);
        }

        public void AutoZoom() => MapControl.AutoZoom();

        public void ResetZoom() => MapControl.WorldZoom();

        public void SetBasemap(BasemapLayer basemap, MapCommandState state) => ViewModel.SetBasemap(basemap, state);

        public void ExportToPowerPoint()
        {
            new PowerpointExporter(this).Show(TabPanel.MainInstance);
        }

        #region Search (names of the places on the map)

        /// <summary>Finds the places whose name holds the text; returns the first, or "" for none.</summary>
        public string SetSearchString(string text)
        {
            var names = string.IsNullOrEmpty(text)
                ? new List<string>()
                : _matches.Where(name => name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            _found = names;
            _selectedMatch = names.Count > 0 ? 0 : -1;
            return CurrentMatch();
        }

        private List<string> _found = new List<string>();

        public int GetMatchCount() => _found.Count;

        public int GetSelectedMatch() => _selectedMatch;

        public string SelectNextMatch()
        {
            if (_found.Count > 0)
                _selectedMatch = (_selectedMatch + 1) % _found.Count;
            return CurrentMatch();
        }

        public string SelectPreviousMatch()
        {
            if (_found.Count > 0)
                _selectedMatch = (_selectedMatch - 1 + _found.Count) % _found.Count;
            return CurrentMatch();
        }

        private string CurrentMatch() => _selectedMatch >= 0 ? _found[_selectedMatch] : string.Empty;

        #endregion
    }
}
