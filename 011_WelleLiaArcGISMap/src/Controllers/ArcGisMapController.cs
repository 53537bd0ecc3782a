/*
 * Adds, loads and reconfigures ArcGIS operational layers, and builds, filters and labels the chart
 * graphics drawn in a graphics overlay. A private Unity container, filled in the constructor,
 * supplies the layer providers and configurators. Layer toggling either loads a new layer from a
 * provider, configures it and appends it to the map, or reconfigures a layer already on the map.
 * Data points become projected graphics with chart symbols. Filtering keeps the last area and the
 * last name list, so each filter call re-applies both.
 */
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Mapping;
using Esri.ArcGISRuntime.UI;
using GalaSoft.MvvmLight.Ioc;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.Providers;
using WelleLia.ArcGISMap.UI;
using WelleLia.ArcGISMap.UI.Chart.Interfaces;
using WelleLia.ArcGISMap.UI.Chart.SymbolGeneratorStrategy;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using Unity;
using static WelleLia.ArcGISMap.Helpers.Enumerations;
using Application = System.Windows.Forms.Application;
using MessageBox = System.Windows.MessageBox;

namespace WelleLia.ArcGISMap.Controllers
{
	/// <summary>
	/// Implements IMapController; one instance keeps its own container and filter state across
	/// calls.
	/// </summary>
	public class ArcGisMapController : IMapController
    {
		/// <summary>
		/// Compared with message.Layer.ServiceType in ToggleOperationalLayerAsync; any other value
		/// takes the feature layer path.
		/// </summary>
		private const string SERVICE_TYPE_VECTOR_TILES = "Vector Tiles";
		private const string SERVICE_TYPE_FEATURE_SERVICE = "Feature Service";
		private const string SERVICE_TYPE_MAP_TILES = "Map Tiles";

		/// <summary>
		/// Used as the leading part of the sort key passed to Append, in the form
		/// "prefix.SortOrder", the same form feature layers build from their geometry type.
		/// </summary>
		private const int GEOMETRY_TYPE_FOR_VECTOR_TILES = 4;
		private const int GEOMETRY_TYPE_FOR_MAP_TILES = 99;

		private readonly IFeatureLayerConfigurator layerConfigurator;
		private readonly IVectorTilesConfigurator vectorTilesConfigurator;
		private readonly IMapTilesLayerConfigurator mapTilesConfigurator;

		private readonly IUnityContainer iocContainer;

		/// <summary>
		/// Empty by default, so until names are set the name filter lets every graphic through.
		/// </summary>
		private List<string> filteredNames { get; set; } = new List<string>();

		public ArcGisMapController()
		{
			// Providers are registered under a name from an EOperationalLayerTypes description.
			// Later they are resolved by the layer's runtime type name, so those two strings must
			// match or Resolve finds no named registration.
			iocContainer = new UnityContainer();
			iocContainer.RegisterType<IFeatureLayerConfigurator, FeatureLayerConfigurator>();
			iocContainer.RegisterType<IVectorTilesConfigurator, VectorTilesConfigurator>();
			iocContainer.RegisterType<IMapTilesLayerConfigurator, MapTilesConfigurator>();

			iocContainer.RegisterType<IFeatureLayerProvider, ServiceFeatureLayerProvider>(EOperationalLayerTypes.OperationLayer.GetEnumDescription());
			iocContainer.RegisterType<IFeatureLayerProvider, FileFeatureLayerProvider>(EOperationalLayerTypes.CustomOperationLayer.GetEnumDescription());
			iocContainer.RegisterType<IVectorTilesProvider, VectorTilesServiceProvider>(EOperationalLayerTypes.OperationLayer.GetEnumDescription());
			iocContainer.RegisterType<IMapTilesLayerProvider, MapTilesServiceProvider>(EOperationalLayerTypes.OperationLayer.GetEnumDescription());

			iocContainer.RegisterType<ISymbolProvider, SymbolProvider>();
			iocContainer.RegisterType<IFeatureLayerRemover, CustomFeatureLayerRemover>();

			// Registers the container with itself so that resolved types can depend on
			// IUnityContainer.
			iocContainer.RegisterInstance<IUnityContainer>(iocContainer);

			// The configurators are resolved once here and shared by every later toggle call.
			layerConfigurator = iocContainer.Resolve<IFeatureLayerConfigurator>();
			vectorTilesConfigurator = iocContainer.Resolve<IVectorTilesConfigurator>();
			mapTilesConfigurator = iocContainer.Resolve<IMapTilesLayerConfigurator>();
		}

		/// <summary>
		/// Lets the user pick a shapefile for a custom layer. The config is only changed when the
		/// file loads and its geometry type matches the one stored in the config.
		/// </summary>
		public bool TryReloadLayer(CustomLayerConfiguration customLayerConfig)
		{
			var fileDialog = new OpenFileDialog
			{
				InitialDirectory = Application.ExecutablePath,
				Filter = @"Shape files (*.shp)|*.shp"
			};

			fileDialog.ShowDialog();
			// Closing the dialog without a choice leaves FileName empty, which returns false.
			if (string.IsNullOrEmpty(fileDialog.FileName)) return false;

			var provider = new FileFeatureLayerProvider();
			if (!provider.TryLoadFeatureTable(fileDialog.FileName, out var featureTable))
			{
				MessageBox.Show($@"Cannot load custom shape from location {fileDialog.FileName}");
				return false;
			}

			// Compares the stored integer with the integer value of the loaded table's
			// GeometryType enum.
			if (customLayerConfig.GeometryType != (int)featureTable.GeometryType)
			{
				MessageBox.Show(@"Selected layer geometry type is different from expected geometry type");
				return false;
			}
			
			// Only after both checks pass does the config point at the new file and become
			// loadable.
			customLayerConfig.LayerUrl = fileDialog.FileName;
			customLayerConfig.IsLoadable = true;

			return true;
		}

		/// <summary>
		/// Adds a layer that is selected but not on the map, reconfigures a layer that is already
		/// on the map whether or not it is selected, and does nothing for an unselected layer that
		/// is absent.
		/// </summary>
		public async Task ToggleOperationalLayerAsync(Map map, OperationalLayerSelectionMessage message, CancellationToken token, ObservableCollection<Models.OperationalLayer> operationalLayers)
		{
			token.ThrowIfCancellationRequested();
			// Map layers are matched by Id, compared as strings with the message layer's Id.
			var selectedLayer = map.OperationalLayers.FirstOrDefault(layer => layer.Id.Equals(message.Layer.Id.ToString()));
			if (selectedLayer == null && message.IsSelected)
			{
				switch (message.Layer.ServiceType)
				{
					case SERVICE_TYPE_MAP_TILES:
                        
						// For example, a message layer with SortOrder "3" is appended with the key
						// "99.3".
						var mapTilesProvider = iocContainer.Resolve<IMapTilesLayerProvider>(message.Layer.GetType().Name);
						var mapTilesLayer = await LoadMapTilesLayer(message, token, mapTilesProvider);
						map.OperationalLayers.Append(mapTilesLayer, $"{GEOMETRY_TYPE_FOR_MAP_TILES}.{message.Layer.SortOrder}" );
						token.ThrowIfCancellationRequested();

						break;
					case SERVICE_TYPE_VECTOR_TILES:
						var provider = iocContainer.Resolve<IVectorTilesProvider>(message.Layer.GetType().Name);

						var arcVectorTilesLayer = await LoadVectorTiledLayer(message, token, provider);
						// A vector tile layer is paired with a feature layer built from the same
						// SourceUrl. That feature layer is added right after it.
						var arcFeatureLayer = await LoadFeatureLayer(message, token, operationalLayers);

						arcVectorTilesLayer = await vectorTilesConfigurator.ConfigureVectorLayer(GEOMETRY_TYPE_FOR_VECTOR_TILES, arcVectorTilesLayer, arcFeatureLayer, message, token);

						//Keep order between vector/feature layers and make sure vector layer is always on top of feature layer.
						map.OperationalLayers.Append(arcVectorTilesLayer, $"{GEOMETRY_TYPE_FOR_VECTOR_TILES}.{message.Layer.SortOrder}");
						// When the feature layer has no FeatureTable, the key is just SortOrder
						// with no geometry prefix.
						map.OperationalLayers.Append(arcFeatureLayer, arcFeatureLayer.FeatureTable != null ? $"{(int)arcFeatureLayer.FeatureTable.GeometryType}.{message.Layer.SortOrder}" : message.Layer.SortOrder);
						// Records the paired feature layer's Id on the message layer, tying it to
						// its vector tile layer.
						message.Layer.BackGroundFeatureLayerId = Convert.ToInt16(arcFeatureLayer.Id);
						token.ThrowIfCancellationRequested();

						break;
					default:
						var featureLayerProvider = iocContainer.Resolve<IFeatureLayerProvider>(message.Layer.GetType().Name);
						var arcLayer = await LoadFeatureLayer(message, token, featureLayerProvider);

						map.OperationalLayers.Append(arcLayer, arcLayer.FeatureTable != null ? $"{(int)arcLayer.FeatureTable.GeometryType}.{message.Layer.SortOrder}" : message.Layer.SortOrder);
						token.ThrowIfCancellationRequested();

						break;
				}
			}
			else if (selectedLayer != null)
			{
				switch (message.Layer.ServiceType)
				{
					case SERVICE_TYPE_VECTOR_TILES:
						// Finds the paired feature layer by the same URL match used when it was
						// loaded, so both layers get the new settings.
						var operationalLayer = operationalLayers?.FirstOrDefault(q => q.LayerUrl == message.Layer.SourceUrl);
						var layerId = operationalLayer?.Id.ToString();

						var backgroundLayer = map.OperationalLayers.FirstOrDefault(layer => layer.Id.Equals(layerId));
						await layerConfigurator.ConfigureFeatureLayer(backgroundLayer as FeatureLayer, message, token);
						await vectorTilesConfigurator.ConfigureVectorLayer(GEOMETRY_TYPE_FOR_VECTOR_TILES, selectedLayer as ArcGISVectorTiledLayer, backgroundLayer as FeatureLayer, message, token);

						break;
					case SERVICE_TYPE_MAP_TILES:
						await mapTilesConfigurator.ConfigureMapTiles(GEOMETRY_TYPE_FOR_MAP_TILES, selectedLayer as ArcGISTiledLayer, message, token);

						break;
					default:
						await layerConfigurator.ConfigureFeatureLayer(selectedLayer as FeatureLayer, message, token);

						break;
				}
			}
		}

		private Geometry filteredArea { get; set; }

		public void FilterDataLayer(GraphicsOverlay displayLayer, Geometry selectedArea)
		{
			// The area is stored and the name filter from earlier calls stays active. Passing null
			// removes the area filter only.
			filteredArea = selectedArea;
			Filter(displayLayer);
		}

		public void FilterDataLayerByName(GraphicsOverlay displayLayer, List<string> names)
		{
			// Stores the names and re-applies the stored area; an empty list removes the name
			// filter.
			filteredNames = names;
			Filter(displayLayer);
		}

		private void Filter(GraphicsOverlay displayLayer)
		{
			if (displayLayer == null) return;

			var visibleGraphics = new List<Graphic>();
			// An empty name list means no name filter, so every graphic stays a candidate. Names
			// are compared to the "Name" attribute, either exactly or as the name before a total.
			if (filteredNames.Any())
			{
				// When totals are shown next to names, the "Name" attribute holds the name plus a
				// total line, so the name part before the total is matched as well.
				visibleGraphics.AddRange(displayLayer.Graphics.Where(x => filteredNames.Any(n => Equals(x.Attributes["Name"], n) || (x.Attributes["Name"] as string)?.StartsWith(n + " \n(") == true)));
			}
			else
			{
				// No names set, so every graphic stays a candidate for the area check.
				visibleGraphics.AddRange(displayLayer.Graphics);
			}

			if (filteredArea != null)
			{
				// Graphics are created in Web Mercator, so each one is projected into the area's
				// spatial reference before the containment test.
				visibleGraphics = visibleGraphics.Where(g => GeometryEngine.Contains(filteredArea, GeometryEngine.Project(g.Geometry, filteredArea.SpatialReference))).ToList();
			}

			// Every graphic gets IsVisible set, so graphics hidden by an earlier, narrower filter
			// appear again when the filter widens.
			foreach (var graphic in displayLayer.Graphics)
			{
				graphic.IsVisible = visibleGraphics.Contains(graphic);
			}
		}

		public void ClearDataPoints(GraphicsOverlay displayLayer, IDictionary<Graphic, MapDataPoint> dataPointsCache)
		{
			// With an empty cache the method returns early, leaving the overlay's graphics and
			// labels as they are.
			if (dataPointsCache.Count == 0) return;
			dataPointsCache.Clear();
			displayLayer.Graphics.Clear();
			displayLayer.LabelDefinitions.Clear();
			
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		public void DisplayLabels(GraphicsOverlay displayLayer, ICollection<MapDataPoint> dataPoints, MapChartConfiguration configuration)
        {
			// Old definitions are removed first, so at most one label definition stays; a null
			// result leaves the overlay without labels.
			displayLayer.LabelDefinitions.Clear();
			// LabelCreator comes from the MvvmLight SimpleIoc default container, not from this
			// class's Unity container.
			var labelDefinition = SimpleIoc.Default.GetInstance<LabelCreator>().GetChartLabelDefinition(configuration.LabelConfig, dataPoints);
			if (labelDefinition != null)
			{
				displayLayer.LabelDefinitions.Add(labelDefinition);
			}
		}

		public Dictionary<Graphic, MapDataPoint> GenerateGraphicDataPoints(
			IList<MapDataPoint> dataPoints,
			MapConfiguration mapConfig, CancellationToken cancellationToken)
		{
			
			// BigDataSymbolGeneratorStrategy is used only when item colors are kept and every
			// point has exactly one series with exactly one split field. An empty point list also
			// satisfies All, so it picks that strategy whenever KeepValueItemColor is set.
			var colorStrategy = mapConfig.MapChartConfig.KeepValueItemColor && dataPoints.All(point => point.DataSeries.Count == 1 && point.DataSeries.First().DataSplitFields.Count == 1)
				? (ISymbolGeneratorStrategy) new BigDataSymbolGeneratorStrategy(dataPoints, mapConfig, 50)
				: new SimpleSymbolGeneratorStrategy(mapConfig);
			
			ConcurrentDictionary<Graphic, MapDataPoint> graphicDataPoints = new ConcurrentDictionary<Graphic, MapDataPoint>();

			var max = 0d;
			if (mapConfig.MapChartConfig.ScaleCommonSelected)
			{
				// With a common scale, every symbol is sized against the single largest series
				// value across all points. With no series values at all, the scale stays 0.
				max = dataPoints.SelectMany(x => x.DataSeries).Select(xx => xx.Value).DefaultIfEmpty().Max();
			}

			// Each point that CreateGraphic accepts adds one entry keyed by its new Graphic.
			foreach (var dataPoint in dataPoints)
			{
				CreateGraphic(dataPoint, graphicDataPoints, colorStrategy, cancellationToken, mapConfig.MapChartConfig, max);
			}

			// Entries are copied into the result with the largest Total first.
			return graphicDataPoints.OrderByDescending(c => c.Value.Total).ToDictionary(p => p.Key, p => p.Value);
		}

		/// <summary>
		/// Builds one graphic for a data point whose PointWidth is above 4.5; other points add
		/// nothing.
		/// </summary>
		private void CreateGraphic(MapDataPoint dataPoint, ConcurrentDictionary<Graphic, MapDataPoint> graphicDataPoints, ISymbolGeneratorStrategy strategy, CancellationToken cancellationToken, MapChartConfiguration mapConfig, double max = 0)
		{
			if (dataPoint.PointWidth > 4.5)
			{
				//For binding temporal renderer from Wgs84 to Mercator
				var mapPoint = new MapPoint((double)dataPoint.GeoPoint.Longitude, (double)dataPoint.GeoPoint.Latitude, SpatialReferences.Wgs84);
				var projectedMapPoint = GeometryEngine.Project(mapPoint, SpatialReferences.WebMercator);

				var attributes = new Dictionary<string, object>
				{
					{"Name",  !mapConfig.DisplayTotalNextToName ? dataPoint.GeographicalEntity.Name ?? "" : $"{dataPoint.GeographicalEntity.Name} \n({dataPoint.DataSeries.Sum(x => x.Value).ToString("N" + mapConfig.DecimalDigitsLabel)})"},
					{"Total", dataPoint.Total}
				};

				// Checked before the symbol is generated, so a cancelled run stops adding points
				// without throwing.
				if (cancellationToken.IsCancellationRequested) return;
				var symbol = strategy.GenerateSymbol(dataPoint, max);
				var graphic = new Graphic(projectedMapPoint, attributes, symbol);
				graphicDataPoints.TryAdd(graphic, dataPoint);
			}
		}

		/// <summary>
		/// Gets the layer from the given provider and returns the result of the feature
		/// configurator.
		/// </summary>
		private async Task<FeatureLayer> LoadFeatureLayer(OperationalLayerSelectionMessage message, CancellationToken token, IFeatureLayerProvider layerProvider)
		{
			var arcLayer = await layerProvider.GetFeatureLayer(message, token);
			return await layerConfigurator.ConfigureFeatureLayer(arcLayer, message, token);
		}
		
		private async Task<ArcGISVectorTiledLayer> LoadVectorTiledLayer(OperationalLayerSelectionMessage message, CancellationToken token, IVectorTilesProvider layerProvider)
		{
			return await layerProvider.GetVectorLayer(message, token);
		}

		/// <summary>
		/// The tiled layer is configured before it is returned, so the caller appends a layer that
		/// is already set up.
		/// </summary>
		private async Task<ArcGISTiledLayer> LoadMapTilesLayer(OperationalLayerSelectionMessage message, CancellationToken token, IMapTilesLayerProvider layerProvider)
		{
			var arcMapTilesLayer = await layerProvider.GetMapTileslayer(message, token);
			
			await mapTilesConfigurator.ConfigureMapTiles(GEOMETRY_TYPE_FOR_MAP_TILES, arcMapTilesLayer, message, token);

			return arcMapTilesLayer;
		}

		private async Task<FeatureLayer> LoadFeatureLayer(OperationalLayerSelectionMessage message, CancellationToken token, ObservableCollection<Models.OperationalLayer> operationalLayers)
		{
			// A vector tile layer cannot be paired without a source URL, so loading stops here
			// with an exception.
			if (string.IsNullOrEmpty(message.Layer.SourceUrl)) throw new Exception($"SourceUrl for layer {message.Layer.SourceUrl} is not set.");

			var operationalLayer = operationalLayers?.FirstOrDefault(q => q.LayerUrl == message.Layer.SourceUrl);
			var layerId = operationalLayer?.Id.ToString();

			// Near-zero opacity keeps the paired feature layer on the map but almost invisible
			// beneath the vector tiles. Its Id falls back to an empty string when no operational
			// layer has a matching URL.
			var arcVectorTilesFeatureLayer = new FeatureLayer(new Uri(message.Layer.SourceUrl)) { Id = layerId ?? string.Empty, Opacity = 0.001 };
			token.ThrowIfCancellationRequested();
			await Maps.TryLoadAsync(arcVectorTilesFeatureLayer, 3, 1);

			return await layerConfigurator.ConfigureFeatureLayer(arcVectorTilesFeatureLayer, message, token);
		}
	}
}
