/*
 * Message types exchanged through the MVVM Light messenger between the map and the rest of the
 * application: commands that ask for work, events that report it, and requests to open the buffer,
 * filter and custom-layer dialogs. Most derive from MessageBase, and the activation and
 * deactivation messages fill in its Sender property; several, such as the zoom, data-point and
 * power-mode messages, are plain classes. MapCommandState is a shared payload holding a
 * correlation id, a reload mode and change flags. It travels with the basemap, activation,
 * deactivation and data-points-displayed messages. Apart from a few constructors that copy or
 * project their input, the types only hold values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.UI;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration.BufferLayers;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Messages
{
    /// <summary>
    /// Carries no data; receiving the type is the whole signal, as with the other parameterless
    /// messages in this file.
    /// </summary>
    public class AuthenticationRequiredCommand : MessageBase
    {
        public AuthenticationRequiredCommand() { }
    }

    /// <summary>
    /// Reports, by numeric layer id, that removing a buffer layer has finished.
    /// </summary>
    public class BufferLayerRemoveCompleted : MessageBase
    {
        public int LayerId { get; }

        public BufferLayerRemoveCompleted(int layerId)
        {
            LayerId = layerId;
        }
    }

    public class BufferRemoveEvent : MessageBase
    {
        public BufferSettings BufferSettings { get; }
        /// <summary>
        /// Optional and settable after construction; null when no layer id was given.
        /// </summary>
        public int? LayerId { get; set; }

        public BufferRemoveEvent(BufferSettings bufferSettings, int? layerId = null)
        {
            BufferSettings = bufferSettings;
            LayerId = layerId;
        }
    }

    public class BufferSelectionCompleted : MessageBase
    {
        public BufferOperationalLayer Layer { get; }

        /// <summary>
        /// Layer defaults to null, so the completion can be sent without a result layer.
        /// </summary>
        public BufferSelectionCompleted(BufferOperationalLayer layer = null)
        {
            Layer = layer;
        }
    }

    public class BufferSelectionDialogOpenMessage : MessageBase
    {
        public OperationalLayer Layer { get; }
        public bool IsCustomLayer { get; }

        /// <summary>
        /// Layer is optional and defaults to null; IsCustomLayer must always be supplied.
        /// </summary>
        public BufferSelectionDialogOpenMessage(bool isCustomLayer, OperationalLayer layer = null)
        {
            Layer = layer;
            IsCustomLayer = isCustomLayer;
        }
    }

    /// <summary>
    /// Describes a buffer's full settings; the constructor sets only LayerId, Layer and
    /// IsNewBuffer, and the sender fills in the rest through the setters.
    /// </summary>
    public class BufferSelectionSettingsChangedEvent : MessageBase
    {
        public Guid BufferId { get; set; }
        public string BufferLayerName { get; set; }
        public double BufferDistance { get; set; }
        public double OutlineWidth { get; set; }
        public Color BufferColor { get; set; }
        public Color OutlineColor { get; set; }
        public int Transparent { get; set; }
        public string LayerId { get; set; }
        public string WhereClauseExpression { get; set; }
        public IEnumerable<Feature> SelectedFeatures { get; set; }
        public BufferOperationalLayer Layer { get; set; }
        public bool IsNewBuffer { get; set; }
        public bool DissolveBuffer { get; set; }
        public bool UseGeodesicCurveType { get; set; }

        public BufferSelectionSettingsChangedEvent(BufferOperationalLayer layer, bool isNewBuffer = false)
        {
            // Reads layer.BufferSettings, so neither may be null; the numeric id is kept as a
            // string here, unlike the int ids on the other buffer messages.
            LayerId = layer.BufferSettings.LayerId.ToString();
            Layer = layer;
            IsNewBuffer = isNewBuffer;
        }
    }

    public class CustomLayerDialogOpenCommand : MessageBase
    {
        public int SelectedLayerId { get; }

        public CustomLayerDialogOpenCommand(int selectedLayer)
        {
            SelectedLayerId = selectedLayer;
        }
    }

    public class CustomLayersConfigurationUpdateMessage : MessageBase
    {
        public CustomLayersConfigurationUpdateMessage() { }
    }

    public class DeleteLayerDataMessage : MessageBase
    {
        public CustomLayerConfiguration Layer { get; }

        /// <summary>
        /// Identifies the layer by its whole configuration object rather than by an id.
        /// </summary>
        public DeleteLayerDataMessage(CustomLayerConfiguration layer)
        {
            Layer = layer;
        }
    } 
    
    public class FilterByAttributeDialogOpenMessage : MessageBase
    {
        public OperationalLayer Layer { get; }
        public bool IsCustomLayer { get; }

        public FilterByAttributeDialogOpenMessage(OperationalLayer layer, bool isCustomLayer)
        {
            Layer = layer;
            IsCustomLayer = isCustomLayer;
        }
    }

    public class LayerExceptionCommand : MessageBase
    {
        /// <summary>
        /// The flag is exposed under the name IsConnetionRestored, so receivers must use that
        /// spelling.
        /// </summary>
        public bool IsConnetionRestored { get; }
        public LayerExceptionCommand(bool isConnectionRestored)
        {
            IsConnetionRestored = isConnectionRestored;
        }
    }

    /// <summary>
    /// An exception rather than a message: it keeps the failed layer in relatedLayer and wraps the
    /// underlying error as InnerException under a fixed text.
    /// </summary>
    public class CustomLayerNotLoadedException : Exception
    {
        public OperationalLayer relatedLayer { get; }

        public CustomLayerNotLoadedException(OperationalLayer layer, Exception exception) : base("Custom Layer Loading failed", exception)
        {
            relatedLayer = layer;
        }
    }

    public class LayerManagerCommand : MessageBase
    {
        public bool Enabled { get; }

        public LayerManagerCommand(bool enabled)
        {
            Enabled = enabled;
        }
    }

    public class DeactivateMapStartedCommand : MessageBase
    {
        public DeactivateMapStartedCommand() { }
    }

    /// <summary>
    /// Pairs a MapCommandState with whether the projection changed.
    /// </summary>
    public class BasemapChangedEvent : MessageBase
    {
        public MapCommandState State { get; }
        public bool ProjectionChanged { get; }
        public BasemapChangedEvent(bool projectionChanged, MapCommandState state)
        {
            ProjectionChanged = projectionChanged;
            State = state;
        }
    }

    public class BasemapChangeCommand : MessageBase
    {
        public BasemapLayer Basemap { get; }
        public MapCommandState State { get; }
        public BasemapChangeCommand(BasemapLayer basemap, MapCommandState state)
        {
            Basemap = basemap;
            State = state;
        }
    }

    public class LayerZoomMessage : MessageBase
    {
        public OperationalLayer Layer { get; set; }
        public LayerZoomMessage(OperationalLayer layer)
        {
            Layer = layer;
        }
    }

    public class LegendScaleCommand : MessageBase
    {
        public double Scale { get; set; }

        public LegendScaleCommand(double scale)
        {
            Scale = scale;
        }
    }

    /// <summary>
    /// Shared state object, not itself a message; each of its two constructors fills a different
    /// set of properties and leaves the rest at their defaults.
    /// </summary>
    public class MapCommandState
    {
        public string CorrelationId { get; }
        public EReloadMode ReloadMode { get; }
        public bool MapContextChanged { get; }
        public bool BasemapManuallyChanged { get; }
        /// <summary>
        /// Manual basemap change form: CorrelationId stays null, ReloadMode keeps its default value
        /// and MapContextChanged is false.
        /// </summary>
        public MapCommandState(bool basemapManuallyChanged)
        {
            BasemapManuallyChanged = basemapManuallyChanged;
        }
        /// <summary>
        /// Reload form: BasemapManuallyChanged stays false.
        /// </summary>
        public MapCommandState(string correlationId, EReloadMode reloadMode, bool mapContextChanged)
        {
            CorrelationId = correlationId;
            ReloadMode = reloadMode;
            MapContextChanged = mapContextChanged;
        }
    }

    /// <summary>
    /// Not derived from MessageBase, so it has no Sender; State is settable and may be replaced
    /// after construction.
    /// </summary>
    public class DataPointsDisplayedEvent
    {
        public bool OperationCancelled { get; }
        public MapCommandState State { get; set; }

        public DataPointsDisplayedEvent(bool operationCancelled, MapCommandState state)
        {
            OperationCancelled = operationCancelled;
            State = state;
        }
    }

    public class ActivateMapCommand : MessageBase
    {
        public MapCommandState State { get; }

        public ActivateMapCommand(object sender, MapCommandState state)
        {
            // Sender is the inherited MessageBase property, filled here so receivers can see who
            // sent the request; the two deactivation messages below do the same.
            Sender = sender;
            State = state;
        }
    }

    public class DeactivateMapCompletedCommand : MessageBase
    {
        public MapCommandState CommandState { get; }

        public DeactivateMapCompletedCommand(object sender, MapCommandState commandState)
        {
            Sender = sender;
            CommandState = commandState;
        }
    }

    public class DeactivatedMapEvent : MessageBase
    {
        public MapCommandState CommandState { get; }

        public DeactivatedMapEvent(object sender, MapCommandState commandState)
        {
            Sender = sender;
            CommandState = commandState;
        }
    }

    public class PowerModeChangedMessage
    {
        /// <summary>
        /// Public field rather than property, holding the Win32 power-mode arguments unchanged.
        /// </summary>
        public Microsoft.Win32.PowerModeChangedEventArgs powerModeEventArgs;
        public PowerModeChangedMessage(Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            powerModeEventArgs = e;
        }
    }

    public class ReloadMapCommand : MessageBase
    {
        public ReloadMapCommand() { }
    }

    public class SelectionMapOptionMessage
    {
        public EMapOption MapOption { get; }

        public SelectionMapOptionMessage(EMapOption mapOption)
        {
            MapOption = mapOption;
        }
    }

    /// <summary>
    /// Plain class, not a MessageBase; besides the points it carries a cancellation token and an
    /// Action&lt;int&gt; callback the receiver can invoke.
    /// </summary>
    public class DataPointsDisplayCommand
    {
        public DataPointsDisplayCommand(List<MapDataPoint> mapDataPoints, CancellationToken cancellationToken,
            Action<int> callBack)
        {
            // Copies the points into a new ObservableCollection, so later changes to the caller's
            // list are not seen; a null list makes ToList throw.
            MapDataPoints = new ObservableCollection<MapDataPoint>(mapDataPoints.ToList());
            CancellationToken = cancellationToken;
            CallBack = callBack;
        }

        public IList<MapDataPoint> MapDataPoints { get; }
        public CancellationToken CancellationToken { get; }
        public Action<int> CallBack { get; }
        /// <summary>
        /// Not set by the constructor; stays 0 until a sender or receiver assigns it.
        /// </summary>
        public int TotalSubscribers { get; set; }
    }

    public class OperationalLayersDisplayCommand
    {
        public ObservableCollection<OperationalLayer> Layers { get; set; }

        public OperationalLayersDisplayCommand(ObservableCollection<OperationalLayer> layers)
        {
            Layers = layers;
        }
    }

    public class OperationalLayerSelectionMessage : MessageBase
    {
        public OperationalLayer Layer { get; set; }
        public bool IsSelected { get; set; }
        public bool IsLabelSelected { get; set; }
        public bool IsLegendSelected { get; set; }

        /// <summary>
        /// Carries three independent flags for the layer: its own selection, its labels and its
        /// legend.
        /// </summary>
        public OperationalLayerSelectionMessage(OperationalLayer layer, bool isSelected,
            bool isLabelSelected, bool isLegendSelected)
        {
            Layer = layer;
            IsSelected = isSelected;
            IsLabelSelected = isLabelSelected;
            IsLegendSelected = isLegendSelected;
        }
    }

    public class PopUpContentLoadedMessage
    {
        public MapPoint SelectedMapDataPoint { get; set; }
        public IList<PopUpContentItem> PopupContentItems { get; set; }
        public ArcGISFeature Feature { get; set; }

        public PopUpContentLoadedMessage(IList<PopUpContentItem> popupContentItems)
        {
            // Only the item list is set here; SelectedMapDataPoint and Feature start null and are
            // assigned through their setters.
            PopupContentItems = popupContentItems;
        }
    }

    public class SelectionToolMessage
    {
        /// <summary>
        /// Nullable, so a message may carry no tool at all.
        /// </summary>
        public EGeometryType? SelectedTool { get; set; }
    }

    public class SelectionAreaMessage
    {
        public IList<string> IncludedGeographicalEntityNames { get; }

        public SelectionAreaMessage(IList<Graphic> graphics)
        {
            // Names are read once, at construction, one per graphic in order; every graphic needs
            // a non-null "Name" attribute, otherwise the lookup or ToString throws.
            IncludedGeographicalEntityNames = graphics
                .Select(x => x.Attributes["Name"].ToString())
                .ToList();
        }
    }

    public class UpdateOperationalLayersMessage : MessageBase
    {
        public UpdateOperationalLayersMessage(ObservableCollection<OperationalLayer> layers)
        {
            Layers = layers;
        }

        public ObservableCollection<OperationalLayer> Layers { get; set; }
    }

    public class ZoomOutMessage
    {
        public ZoomOutMessage() { }
    }

    /// <summary>
    /// Scale pairs come in two shapes, MinScale/MaxScale here and Minimum/Maximum in
    /// ZoomSetupMessage; nothing in these classes ties them together or checks their order.
    /// </summary>
    public class ZoomLimitCalculationMessage
    {
        public double MinScale { get; set; }
        public double MaxScale { get; set; }
    }

    public class ZoomScaleMessage
    {
        public double MapScale { get; set; }
    }

    public class ZoomSetupMessage
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }

    public class ZoomInMessage
    {
        public ZoomInMessage() { }
    }
}
