/*
 * Keeps a tree of the map's operational layers and builds chart legends for displayed data points,
 * all driven by Messenger messages registered in the constructor. Layer messages rebuild the tree
 * from the visible layers, linked through ParentId, and may then reapply the visibility, label and
 * legend choices saved in Configuration.MapState. Data point messages build the split and size
 * legends on the captured GUI scheduler, then cut them down according to MapChartConfig. Legend
 * scale messages resize the selected size legend from an unscaled snapshot. Configuration must be
 * set before layer or data messages arrive, because those paths read it without a null check.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Commands;
using WelleLia.ArcGISMap.Controllers;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Datastructure;
using WelleLia.CubeBrowser.Design.DesignLibraries;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Map;
using DrawingFont = System.Drawing.Font;

namespace WelleLia.ArcGISMap.ViewModels
{
    /// <summary>
    /// Exposes the root layer nodes, derived views of the visible leaves, the data legends and the
    /// fonts from the map manager design for binding.
    /// </summary>
    public class MapLayerViewModel : ViewModelBase
    {
        /// <summary>
        /// Captured from the synchronization context of the thread that runs the constructor;
        /// legend building is queued on it, so the view model must be created on the UI thread.
        /// </summary>
        private readonly TaskScheduler _guiTaskScheduler;
        /// <summary>
        /// MapChartConfig.PropertyChanged is subscribed only on the current value, and the
        /// subscription is moved when the value is replaced.
        /// </summary>
        private MapConfiguration _configuration;

        private bool _showSplitLegend;
        private bool _showSizeLegend;
        private ObservableCollection<LegendInfo> _allDataSplitLegendInfos;
        private ObservableCollection<LegendInfo> _selectedDataSplitLegendInfos;
        /// <summary>
        /// Unscaled copy of the selected size legend. Null means no scale other than 1 is active;
        /// it is reset whenever the size legend is reselected.
        /// </summary>
        private List<DataSizeLegendInfo> _preScaleDataSizeLegendInfos;
        private ObservableCollection<DataSizeLegendInfo> _allDataSizeLegendInfos;
        private ObservableCollection<DataSizeLegendInfo> _selectedDataSizeLegendInfos;

        private string _valueItem;
        private string _pieSplitItem;

        /// <summary>
        /// Holds only root nodes; deeper nodes are reached through each node's Children.
        /// </summary>
        private ObservableCollection<TreeNodeViewModel> _nodes = new ObservableCollection<TreeNodeViewModel>();
        private readonly MapManagerDesign _design;
        private DrawingFont _tabFont;
        private DrawingFont _layerHeadingFont;
        private DrawingFont _layerNameFont;
        private string _filterText = string.Empty;
        private bool _enabled;
        private ICommand _operationalLayersReloadedCommand;
        private ICommand _dataPointsReloadedCommand;
        private ICommand _mapScaleChangedCommand;
        private ICommand _mapLegendOptionCommand;
        private ICommand _mapLegendScaleCommand;

        public ObservableCollection<TreeNodeViewModel> Nodes
        {
            get => _nodes;
            // Detaches the handler from every node the current collection still holds, at any
            // depth, before swapping, so a node is not subscribed twice when it appears again.
            set
            {
                foreach (var node in _nodes.Flatten(node => node.Children))
                    node.PropertyChanged -= NodeOnPropertyChanged;
                _nodes = value;
                foreach (var node in _nodes.Flatten(node => node.Children))
                    node.PropertyChanged += NodeOnPropertyChanged;
                RaisePropertyChanged("Nodes");
                RaisePropertyChanged("SelectedNodes");
                RaisePropertyChanged("SelectedLayerLegends");
                // Runs after the notifications so that nodes whose layer carries a custom
                // definition expression recolour themselves in the new tree.
                HandleNodesWithAppliedAttributeFilters();
            }
        }

        /// <summary>
        /// SelectedNodes and SelectedLayerLegends are rebuilt on every get, so any node property
        /// change only needs to re-raise them for bindings to pick up the new state.
        /// </summary>
        private void NodeOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            RaisePropertyChanged("SelectedNodes");
            RaisePropertyChanged("SelectedLayerLegends");
        }

        private void HandleNodesWithAppliedAttributeFilters()
        {
            var nodesWithExpressionFilters = _nodes.Flatten(node => node.Children).
                Where(node => node.Layer.HasCustomDefinitionExpression).ToList();
            nodesWithExpressionFilters.ForEach(node =>
            {
                node.SetNodeColors();
            });
        }

        /// <summary>
        /// PreferredConstructor tells SimpleIoc to use this constructor.
        /// DeactivateMapCompletedCommand is registered under this class's name as token, so only
        /// messages sent with that token reach it. Three message types are routed through the
        /// command properties, so message handling and command binding share one path.
        /// </summary>
        [PreferredConstructor]
        public MapLayerViewModel()
        {
            Messenger.Default.Register<DeactivateMapCompletedCommand>(this, typeof(MapLayerViewModel).Name, OnDeactivateMapCompletedCommand);
            Messenger.Default.Register<DataPointsDisplayedEvent>(this, OnDataPointsDisplayed);
            Messenger.Default.Register<BasemapChangedEvent>(this, OnBasemapChanged);
            Messenger.Default.Register<LayerManagerCommand>(this, OnLayerManagerEnabled);
            Messenger.Default.Register<OperationalLayersDisplayCommand>(this, message => OperationalLayersReloadedCommand.Execute(message));
            Messenger.Default.Register<DataPointsDisplayCommand>(this, message => DataPointsReloadedCommand.Execute(message));
            Messenger.Default.Register<ZoomScaleMessage>(this, message => MapScaleChangedCommand.Execute(message));
            Messenger.Default.Register<UpdateOperationalLayersMessage>(this, message => UpdateOperationalLayers(message.Layers));
            Messenger.Default.Register<LegendScaleCommand>(this, OnLegendScaleChanged);
            // Must be captured before any data point message can be handled, since BuildDataLegend
            // schedules on it.
            _guiTaskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            _design = MapManagerDesign.LoadDesign();
            // Each font is recreated from the design's family name, size and style.
            TabFont = new DrawingFont(new FontFamily(_design.TabFont.FontFamily.Name), _design.TabFont.Size, _design.TabFont.Style);
            LayerHeadingFont = new DrawingFont(new FontFamily(_design.LayerHeadingFont.FontFamily.Name), _design.LayerHeadingFont.Size, _design.LayerHeadingFont.Style);
            LayerNameFont = new DrawingFont(new FontFamily(_design.LayerNameFont.FontFamily.Name), _design.LayerNameFont.Size, _design.LayerNameFont.Style);
        }

        public MapConfiguration Configuration
        {
            get => _configuration;
            set
            {
                // The equality check keeps a repeated assignment from subscribing the same
                // MapChartConfig twice.
                if (_configuration != value)
                {
                    if (_configuration != null)
                        _configuration.MapChartConfig.PropertyChanged -= MapChartConfigOnPropertyChanged;
                    _configuration = value;
                    if (_configuration != null)
                        _configuration.MapChartConfig.PropertyChanged += MapChartConfigOnPropertyChanged;
                    RaisePropertyChanged("Configuration");
                }
            }
        }

        public bool ShowSplitLegend
        {
            get => _showSplitLegend;
            set
            {
                if (_showSplitLegend != value)
                {
                    _showSplitLegend = value;
                    RaisePropertyChanged("ShowSplitLegend");
                }
            }
        }

        public bool ShowSizeLegend
        {
            get => _showSizeLegend;
            set
            {
                if (_showSizeLegend != value)
                {
                    _showSizeLegend = value;
                    RaisePropertyChanged("ShowSizeLegend");
                }
            }
        }

        /// <summary>
        /// Selects leaves whose layer is visible, at any depth. A new collection is returned on
        /// each get, so callers get a snapshot rather than a live list.
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> SelectedNodes => new ObservableCollection<TreeNodeViewModel>(
            Nodes.Flatten((node) => node.Children).Where(node => node.IsLeaf && node.IsLayerVisible));

        /// <summary>
        /// Narrows the visible leaves to those whose legend is also switched on.
        /// </summary>
        public ObservableCollection<TreeNodeViewModel> SelectedLayerLegends => new ObservableCollection<TreeNodeViewModel>(
            SelectedNodes.Where(node => node.IsLegendVisible));

        public ObservableCollection<LegendInfo> AllDataSplitLegendInfos
        {
            get => _allDataSplitLegendInfos;
            // The legend collections are only replaced whole, never edited in place, so a single
            // notification tells bindings about the new contents.
            private set
            {
                _allDataSplitLegendInfos = value;
                RaisePropertyChanged("AllDataSplitLegendInfos");
            }
        }

        public ObservableCollection<LegendInfo> SelectedDataSplitLegendInfos
        {
            get => _selectedDataSplitLegendInfos;
            private set
            {
                _selectedDataSplitLegendInfos = value;
                RaisePropertyChanged("SelectedDataSplitLegendInfos");
            }
        }

        public ObservableCollection<DataSizeLegendInfo> AllDataSizeLegendInfos
        {
            get => _allDataSizeLegendInfos;
            private set
            {
                _allDataSizeLegendInfos = value;
                RaisePropertyChanged("AllDataSizeLegendInfos");
            }
        }

        public ObservableCollection<DataSizeLegendInfo> SelectedDataSizeLegendInfos
        {
            get => _selectedDataSizeLegendInfos;
            private set
            {
                _selectedDataSizeLegendInfos = value;
                RaisePropertyChanged("SelectedDataSizeLegendInfos");
            }
        }

        public string FilterText
        {
            get => _filterText;
            set
            {
                // The node filter is reapplied only when the text actually changes.
                if (value != _filterText)
                {
                    _filterText = value;
                    RaisePropertyChanged("FilterText");
                    ApplyFilter();
                }
            }
        }

        public string ValueItem
        {
            get => _valueItem;
            set
            {
                _valueItem = value;
                RaisePropertyChanged("ValueItem");
            }
        }

        public string PieSplitItem
        {
            get => _pieSplitItem;
            set
            {
                _pieSplitItem = value;
                RaisePropertyChanged("PieSplitItem");
            }
        }

        public DrawingFont TabFont
        {
            get => _tabFont;
            set
            {
                _tabFont = value;
                RaisePropertyChanged("TabFont");
            }
        }

        public DrawingFont LayerHeadingFont
        {
            get => _layerHeadingFont;
            set
            {
                _layerHeadingFont = value;
                RaisePropertyChanged("LayerHeadingFont");
            }
        }

        public DrawingFont LayerNameFont
        {
            get => _layerNameFont;
            set
            {
                _layerNameFont = value;
                RaisePropertyChanged("LayerNameFont");
            }
        }

        public bool Enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                RaisePropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Created lazily on first use. It rebuilds the tree but does not restore saved selections,
        /// unlike UpdateOperationalLayers. A null message is rejected by CanExecute.
        /// </summary>
        public ICommand OperationalLayersReloadedCommand =>
            _operationalLayersReloadedCommand ?? (_operationalLayersReloadedCommand = new DelegateCommand<OperationalLayersDisplayCommand>(
                message => BuildLayerTree(message.Layers), message => message != null));

        public ICommand DataPointsReloadedCommand =>
            _dataPointsReloadedCommand ?? (_dataPointsReloadedCommand = new DelegateCommand<DataPointsDisplayCommand>(
                message =>
                {
                    // TotalSubscribers counts handlers still working on the message. It is raised
                    // before the work and lowered afterwards, and the remaining count goes to
                    // CallBack; for example 0 becomes 1, then CallBack receives 0. BuildDataLegend
                    // only queues the legend work, so the callback may run before the legends
                    // exist.
                    message.TotalSubscribers++;
                    BuildDataLegend(message);
                    message.CallBack(--message.TotalSubscribers);
                }, message => message != null));

        /// <summary>
        /// Recomputes per-leaf in-scale flags whenever a zoom scale message arrives.
        /// </summary>
        public ICommand MapScaleChangedCommand =>
            _mapScaleChangedCommand ?? (_mapScaleChangedCommand = new DelegateCommand<ZoomScaleMessage>(
                SetLayerVisibleInScale, message => message != null));

        /// <summary>
        /// Asks the map to open its chart legend options; MapLegendScaleCommand sends the same
        /// request.
        /// </summary>
        public ICommand MapLegendOptionCommand =>
            _mapLegendOptionCommand ?? (_mapLegendOptionCommand = new DelegateCommand(() =>
                {
                    Messenger.Default.Send(new SelectionMapOptionMessage(EMapOption.ChartLegend));
                }, () => true));

        public ICommand MapLegendScaleCommand =>
            _mapLegendScaleCommand ?? (_mapLegendScaleCommand = new DelegateCommand(() =>
                {
                    Messenger.Default.Send(new SelectionMapOptionMessage(EMapOption.ChartLegend));
                }, () => true));

        /// <summary>
        /// Ignored until a size legend has been selected, since there is nothing to rescale yet.
        /// </summary>
        private void OnLegendScaleChanged(LegendScaleCommand command)
        {
            if (SelectedDataSizeLegendInfos == null)
                return;

            if (command.Scale == 1d)
            {
                // Scale 1 restores the copy saved before the first non-1 scale, so sizes never drift
                // from repeated rescaling; if no non-1 scale has been applied yet, there is
                // nothing to restore.
                if (_preScaleDataSizeLegendInfos != null)
                    SelectedDataSizeLegendInfos = new ObservableCollection<DataSizeLegendInfo>(_preScaleDataSizeLegendInfos);
                _preScaleDataSizeLegendInfos = null;
                return;
            }

            // Snapshot the unscaled values once so every scale starts from them and a later scale
            // of 1 can return to them; the copies are new objects because the loop below mutates
            // the items it scales in place.
            if (_preScaleDataSizeLegendInfos == null)
                _preScaleDataSizeLegendInfos = SelectedDataSizeLegendInfos.Select(x => new DataSizeLegendInfo()
                {
                    CircleDiameter = x.CircleDiameter,
                    MaxDiameter = x.MaxDiameter,
                    ComparisonOperator = x.ComparisonOperator,
                    TotalValue = x.TotalValue
                }).ToList();

            // Each scale works on fresh copies of the snapshot, so the snapshot itself stays
            // unscaled and scales never compound.
            var selectedDataSizeLegendInfos = _preScaleDataSizeLegendInfos.Select(x => new DataSizeLegendInfo()
            {
                CircleDiameter = x.CircleDiameter,
                MaxDiameter = x.MaxDiameter,
                ComparisonOperator = x.ComparisonOperator,
                TotalValue = x.TotalValue
            }).ToList();
            // The scale is rounded to a whole percent. For example, 1.234 becomes 123, a factor of
            // 1.23, so a diameter of 40 becomes 49.2. A scale of 0.996 rounds to a factor of
            // exactly 1 but still takes this path rather than the restore branch.
            var scalePercentage = Math.Round(command.Scale * 100);

            foreach (var dataSizeLegendInfo in selectedDataSizeLegendInfos)
            {
                dataSizeLegendInfo.MaxDiameter *= scalePercentage / 100;
                dataSizeLegendInfo.CircleDiameter *= scalePercentage / 100;
                // Keeps small circles visible. For example, a diameter of 4 at scale 0.5 would be
                // 2 and is raised to 5. MaxDiameter has no such floor.
                if (dataSizeLegendInfo.CircleDiameter < 5)
                {
                    dataSizeLegendInfo.CircleDiameter = 5;
                }
            }

            // Replacing the collection makes the bound size legend redraw with the new diameters.
            SelectedDataSizeLegendInfos = new ObservableCollection<DataSizeLegendInfo>(selectedDataSizeLegendInfos);
        }

        private void OnLayerManagerEnabled(LayerManagerCommand command)
        {
            // The layer manager's enabled state follows the latest LayerManagerCommand.
            Enabled = command.Enabled;
        }

        private void OnDeactivateMapCompletedCommand(DeactivateMapCompletedCommand message)
        {
            // Selections are cleared only when the map context changed. The deactivated event is
            // sent in either case and carries the same command state.
            if (message.CommandState.MapContextChanged)
                DeselectNodes();
            Messenger.Default.Send(new DeactivatedMapEvent(this, message.CommandState));
        }

        private void OnBasemapChanged(BasemapChangedEvent evt)
        {
            // Selections are reset and re-read from MapState only when the user changed the
            // basemap and the projection changed as well.
            if (evt.State.BasemapManuallyChanged && evt.ProjectionChanged)
            {
                DeselectNodes();
                RestoreLastSelectedLayers();
            }
        }

        private void OnDataPointsDisplayed(DataPointsDisplayedEvent evt)
        {
            // A cancelled display keeps the current node options instead of reapplying the saved
            // ones.
            if (!evt.OperationCancelled)
                RestoreLastSelectedLayers();
        }

        /// <summary>
        /// Only leaves get an in-scale flag. A hidden layer always counts as in scale, so only
        /// visible layers outside their scale range are flagged.
        /// </summary>
        private void SetLayerVisibleInScale(ZoomScaleMessage zoomScaleMessage)
        {
            foreach (var node in Nodes.Flatten(node => node.Children))
            {
                if (node.Children.Any()) continue;
                node.IsLayerVisibleInScale = !node.IsLayerVisible || node.Layer.IsVisibleForScale(zoomScaleMessage.MapScale);
            }
        }

        private void ClearLayerTree(ObservableCollection<OperationalLayer> layers, MapState mapState)
        {
            // Because && binds tighter than ||, a node matches if it is an operational layer not
            // listed in VisibleLayerIds, or if its layer is not in the new list. Matching nodes
            // and all their descendants have their options switched off before the roots are
            // removed. A node reached both directly and through a matching ancestor just gets the
            // same reset twice.
            foreach (var node in Nodes.Flatten(node => node.Children).Where(node => node.Layer.Type == ELayerType.Operational
                && !mapState.VisibleLayerIds.Contains(node.Layer.Id) || !layers.Contains(node.Layer)).Flatten(node => node.Children))
            {
                node.SetOptions(false, false, false);
            }
            Nodes.Clear();
        }

        private void DeselectNodes()
        {
            // Every operational node and everything beneath it, whatever its own type, is switched
            // off.
            Nodes.Flatten(node => node.Children).Where(node => node.Layer.Type == ELayerType.Operational).
                Flatten(node => node.Children).ToList().ForEach(node => node.SetOptions(false, false, false));
        }

        /// <summary>
        /// Requires Configuration, whose MapState decides which old nodes are reset.
        /// </summary>
        private void BuildLayerTree(ObservableCollection<OperationalLayer> layers)
        {
            ClearLayerTree(layers, Configuration.MapState);

            var nodes = new Dictionary<int, TreeNodeViewModel>();

            // Only layers with LayerVisible become nodes. When ids repeat, the first layer with
            // that id wins.
            foreach (var operationalLayer in layers.Where(x => x.LayerVisible))
            {
                if (!nodes.ContainsKey(operationalLayer.Id))
                    nodes.Add(operationalLayer.Id, new TreeNodeViewModel(operationalLayer, Configuration));
            }

            foreach (var node in nodes.Values)
            {
                // A null ParentId is looked up as 0. The parent != node check stops a layer from
                // becoming its own child. A layer whose parent was skipped or is absent becomes a
                // root. For example, layers 1 (no parent), 2 (parent 1) and 3 (parent 5, not
                // visible) give roots 1 and 3, with 2 under 1.
                if (nodes.TryGetValue(node.Layer.ParentId.GetValueOrDefault(), out var parent) && parent != node)
                {
                    node.Parent = parent;
                    parent.Children.Add(node);
                }
            }

            // Assigning through the property subscribes the new nodes and refreshes the derived
            // selections.
            Nodes = new ObservableCollection<TreeNodeViewModel>(nodes.Values.Where(node => node.Parent == null));
        }

        private void RestoreLastSelectedLayers()
        {
            // Each operational node's visibility, label and legend options are set from whether
            // its id appears in the three MapState id lists.
            foreach (var node in Nodes.Flatten(node => node.Children).Where(n => n.Layer.Type == ELayerType.Operational))
            {
                var isVisible = Configuration.MapState.VisibleLayerIds.Contains(node.Layer.Id);
                var isLabelVisible = Configuration.MapState.VisibleLabelLayerIds.Contains(node.Layer.Id);
                var isLegendVisible = Configuration.MapState.VisibleLegendLayerIds.Contains(node.Layer.Id);
                node.SetOptions(isVisible, isLabelVisible, isLegendVisible);
            }
        }

        private void UpdateOperationalLayers(ObservableCollection<OperationalLayer> layers)
        {
            // The tree must be rebuilt first, because restoring only touches nodes that exist at
            // that point.
            BuildLayerTree(layers);
            RestoreLastSelectedLayers();
        }

        private void BuildDataLegend(DataPointsDisplayCommand message)
        {
            try
            {
                // The legend work runs on the GUI scheduler because it sets bound properties and
                // creates WPF images. The method returns once the work is queued. The token stops
                // the task from starting if it is already cancelled. Exceptions raised inside the
                // task, including cancellation, stay on the returned task rather than reaching the
                // catch below.
                var task = Task.Factory.StartNew(() =>
                {
                    BuildDataSplitLegend(message.MapDataPoints, message.CancellationToken);
                    BuildDataSizeLegend(message.MapDataPoints, message.CancellationToken);
                    FilterDataLegends();
                }, message.CancellationToken, TaskCreationOptions.None, _guiTaskScheduler);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Produces one legend entry per distinct series pattern, with an 18 by 18 colour square as
        /// its symbol. The cancellation token is checked once per data point.
        /// </summary>
        private void BuildDataSplitLegend(IList<MapDataPoint> mapDataPoints, CancellationToken cancellationToken)
        {
            var dataSplitLegendInfos = new List<LegendInfo>();
            var assignedPatterns = new List<PatternInfo>();
            foreach (var mapDataPoint in mapDataPoints)
            {
                cancellationToken.ThrowIfCancellationRequested();
                foreach (MapDataSeries mapDataSeries in mapDataPoint.DataSeries)
                {
                    // A series is skipped if its pattern is already used, if an already used
                    // pattern's Name equals its combined split value, or if its only split field
                    // is named "Sum".
                    if (assignedPatterns.Contains(mapDataSeries.Pattern)
                        || assignedPatterns.Any(x => x.Name == mapDataSeries.CombinedDataSplitFieldValue) ||
                        mapDataSeries.DataSplitFields.Count == 1 && mapDataSeries.DataSplitFields[0].Name.Equals("Sum"))
                    {
                        continue;
                    }
                    assignedPatterns.Add(mapDataSeries.Pattern);
                    var legendInfo = new LegendInfo
                    {
                        Name = mapDataSeries.CombinedDataSplitFieldValue,
                    };

                    var symbol = new Bitmap(18, 18);
                    using (var graphics = Graphics.FromImage(symbol))
                    {
                        var rectangle = new Rectangle(0, 0, 18, 18);
                        // The brush comes from the chart palette for this pattern and series
                        // position; when the palette uses transparent fill, its transparent
                        // variant is used instead.
                        var brush = Configuration.MapChartConfig.ChartPalette.GetBrush(
                            mapDataSeries.Pattern, mapDataSeries.DataSeriesIndex, mapDataSeries.DataPoint.AllDataSeriesCount);
                        if (Configuration.MapChartConfig.ChartPalette.TransparentFill)
                        {
                            brush = Configuration.MapChartConfig.ChartPalette.GetTransparentBrush(brush);
                        }
                        graphics.FillRectangle(brush, rectangle);
                    }

                    // The square is encoded as PNG and loaded with OnLoad, so the image is fully
                    // read before the stream is disposed at the end of the block.
                    using (var memory = new MemoryStream())
                    {
                        symbol.Save(memory, ImageFormat.Png);
                        memory.Position = 0;
                        var bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.StreamSource = memory;
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.EndInit();
                        legendInfo.Symbol = bitmapImage;
                    }
                    dataSplitLegendInfos.Add(legendInfo);
                }
            }
            // The pie split heading comes from the first series of the first data point, or is
            // empty when there is none.
            PieSplitItem = mapDataPoints.Any() && mapDataPoints.First().DataSeries.Any()
                ? mapDataPoints.First().DataSeries.First().CombinedDataSplitFieldName
                : string.Empty;
            // Entries are published sorted by Name, whatever order the series came in.
            AllDataSplitLegendInfos = new ObservableCollection<LegendInfo>(dataSplitLegendInfos.OrderBy(c => c.Name));
        }

        private void BuildDataSizeLegend(IList<MapDataPoint> mapDataPoints, CancellationToken cancellationToken)
        {
            // With no data points the value name and the size legend are empty, as for the split
            // legend above.
            ValueItem = mapDataPoints.Any() ? mapDataPoints.First().DataValueType : string.Empty;

            // The builder is chosen from the chart configuration. If none is returned, the result
            // is null and the previous AllDataSizeLegendInfos stays in place.
            List<DataSizeLegendInfo> dataSizeLegendInfos = !mapDataPoints.Any() ? new List<DataSizeLegendInfo>() : LegendBuildersFactory.GetLegendBuilder(Configuration.MapChartConfig)?.BuildDataSizeLegend(mapDataPoints);

            // Checked after building, so a request cancelled meanwhile does not replace the
            // published size legend.
            cancellationToken.ThrowIfCancellationRequested();

            if (dataSizeLegendInfos != null)
                AllDataSizeLegendInfos = new ObservableCollection<DataSizeLegendInfo>(dataSizeLegendInfos);
        }

        private void FilterDataLegends()
        {
            // A missing list counts as empty here, because a null ?.Count compared with 0 is
            // false.
            ShowSplitLegend = Configuration.MapChartConfig.DataSplitLegend.ShowLegend && AllDataSplitLegendInfos?.Count > 0;
            // The size legend is shown only for pie charts that are not fixed size. When either
            // flag is false, the selected collection below keeps its earlier contents.
            ShowSizeLegend = Configuration.MapChartConfig.DataSizeLegend.ShowLegend && Configuration.MapChartConfig.PieChartSelected
                             && !Configuration.MapChartConfig.FixedSizeSelected && AllDataSizeLegendInfos?.Count > 0;
            // Split list values
            if (ShowSplitLegend)
            {
                // Reversal is applied before ShowTop. For example, sorted entries A, B, C, D with
                // InvertOrder and ShowTop 2 give D then C.
                IEnumerable<LegendInfo> selectedSplitLegendInfo =
                    Configuration.MapChartConfig.DataSplitLegend.InvertOrder ? AllDataSplitLegendInfos.Reverse() : AllDataSplitLegendInfos;
                if (Configuration.MapChartConfig.DataSplitLegend.ShowTop.HasValue)
                    selectedSplitLegendInfo = selectedSplitLegendInfo.Take(Configuration.MapChartConfig.DataSplitLegend.ShowTop.Value);
                SelectedDataSplitLegendInfos = new ObservableCollection<LegendInfo>(selectedSplitLegendInfo);
            }

            //Size list values
            if (ShowSizeLegend)
            {
                IEnumerable<DataSizeLegendInfo> selectedSizeLegendInfo =
                    Configuration.MapChartConfig.DataSizeLegend.InvertOrder ? AllDataSizeLegendInfos.Reverse() : AllDataSizeLegendInfos;
                SelectedDataSizeLegendInfos = new ObservableCollection<DataSizeLegendInfo>(selectedSizeLegendInfo);
                // Clearing the snapshot makes the next non-1 scale copy this new selection instead
                // of an older one.
                _preScaleDataSizeLegendInfos = null;
            }
        }

        private void ApplyFilter()
        {
            // Only the root nodes are called here; children are not visited by this loop.
            foreach (var node in Nodes)
                node.ApplyFilter(FilterText);
        }

        private void MapChartConfigOnPropertyChanged(object o, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only changes to the two legend settings refilter the existing legends; other chart
            // configuration properties are ignored here.
            switch (propertyChangedEventArgs.PropertyName)
            {
                case "DataSplitLegend":
                case "DataSizeLegend":
                    FilterDataLegends();
                    break;
            }
        }
    }
}
