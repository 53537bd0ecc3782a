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
using WelleLia.CubeBrowser.Data.Configuration;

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

        public ArcGisMapView(IMapManager mapManager)
        {
            _mapManager = mapManager;
            CreateMapControl();
            Messenger.Default.Register<DataPointsDisplayedEvent>(this, OnDataPointsDisplayed);
        }

        /// <summary>Kept apart from the constructor: only this method names the WPF types.</summary>
        private void CreateMapControl()
        {
            var viewModel = new ViewModelLocator().Main;
            var mapControl = new ArcGISMapControl { DataContext = viewModel };
            this.Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = mapControl });
            _viewModel = viewModel;
            _mapControl = mapControl;
        }

        private ArcGISMapControl MapControl => (ArcGISMapControl)_mapControl;

        private MapViewModel ViewModel => (MapViewModel)_viewModel;

        public DataManager Manager { get; set; }

        public WelleLia.CubeBrowser.Data.Configuration.MapConfiguration MapConfiguration
        {
            get => MapControl.MapConfiguration;
            set => MapControl.MapConfiguration = value;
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

        /// <summary>The basemaps to choose from; null until the map service has listed them.</summary>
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
