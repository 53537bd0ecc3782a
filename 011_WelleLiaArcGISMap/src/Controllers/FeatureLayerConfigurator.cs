/*
 * Applies an operational-layer selection message to an ArcGIS FeatureLayer and returns the same
 * layer. The steps run in order: name, visibility and labels; adding a near-transparent fill to
 * the existing simple symbol; the definition expression; a cancellation check; copying the scale
 * range back into the message; building a renderer from the JSON symbol declaration; then letting
 * a custom layer's symbology override it; and finally the legend infos. Symbol providers come from
 * the Unity container injected into IocContainer.
 */
using Esri.ArcGISRuntime.Mapping;
using Esri.ArcGISRuntime.Symbology;
using Newtonsoft.Json;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.Providers;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Unity;

namespace WelleLia.ArcGISMap.Controllers
{
    public class FeatureLayerConfigurator : IFeatureLayerConfigurator
    {
        /// <summary>
        /// The same type name is used both to detect an existing fill layer and to tag the one that
        /// gets added.
        /// </summary>
        private const string ARCGIS_FILL_TYPE_NAME = "CIMSolidFill";

        /// <summary>
        /// IOC container.
        /// </summary>
        [Dependency]
        public IUnityContainer IocContainer { get; set; }

        public async Task<FeatureLayer> ConfigureFeatureLayer(FeatureLayer layer, OperationalLayerSelectionMessage message, CancellationToken token)
        {
            if (layer == null)
            {
                throw new ArgumentOutOfRangeException($"Only {nameof(layer)} of type {typeof(FeatureLayer)} is supported.");
            }

            // The name is the numeric geometry type and the sort order joined by a dot, for
            // example geometry type value 2 and sort order 7 give "2.7".
            layer.Name = string.Format("{0}.{1}", (int)layer.FeatureTable.GeometryType, message.Layer.SortOrder);
            layer.IsVisible = message.IsSelected;
            layer.LabelsEnabled = message.IsLabelSelected;

            // The fill is added to the layer's current renderer. A symbol declaration or custom
            // symbology below replaces that renderer entirely.
            AddFillToRenderer(layer.Renderer);

            // Label definitions are cleared on every call, so repeated configuration never stacks
            // them. At most one is added back.
            layer.LabelDefinitions.Clear();

            if (message.IsLabelSelected && !string.IsNullOrEmpty(message.Layer.LabelsDeclaration))
            {
                layer.LabelDefinitions.Add(LabelDefinition.FromJson(message.Layer.LabelsDeclaration));
            }

            if (message.Layer.HasCustomDefinitionExpression)
            {
                var fullQuery = GetFullQuery(message.Layer);
                // The expression is assigned only when its text differs from the current one.
                if (fullQuery != layer.DefinitionExpression)
                {
                    layer.DefinitionExpression = fullQuery;
                }
            }

            // Cancellation is checked only here, after the layer edits and before the message is
            // changed. The legend fetch below does not take the token.
            token.ThrowIfCancellationRequested();

            // The scale range flows from the layer into the message's layer, not the other way.
            message.Layer.MinScale = layer.MinScale;
            message.Layer.MaxScale = layer.MaxScale;

            SymbologyConfiguration configuration = new SymbologyConfiguration();
            if (!string.IsNullOrEmpty(message.Layer.SymbolsDeclaration))
            {
                // The declared type is matched against the description text of the Polygon,
                // Polyline and Point geometry types. An unmatched type still gets a plain
                // SymbologyConfiguration with transparency and color. Every color array needs four
                // entries, read as alpha, red, green, blue by Color.FromArgb.
                SymbolDeclarationModel config = JsonConvert.DeserializeObject<SymbolDeclarationModel>(message.Layer.SymbolsDeclaration);

                if (config.Type.Equals(Esri.ArcGISRuntime.Geometry.GeometryType.Polygon.GetEnumDescription()))
                {
                    configuration = new PolygonSymbologyConfiguration
                    {
                        OutlineWidth = config.PolygonOutlineWidth,
                        OutlineColor = Color.FromArgb(
                            config.PolygonOutlineColor[0],
                            config.PolygonOutlineColor[1],
                            config.PolygonOutlineColor[2],
                            config.PolygonOutlineColor[3])
                    };
                }
                else if (config.Type.Equals(Esri.ArcGISRuntime.Geometry.GeometryType.Polyline.GetEnumDescription()))
                {
                    configuration = new LineSymbologyConfiguration
                    {
                        Style = config.LineStyle,
                        Width = config.LineWidth
                    };
                }
                else if (config.Type.Equals(Esri.ArcGISRuntime.Geometry.GeometryType.Point.GetEnumDescription()))
                {
                    configuration = new PointSymbologyConfiguration
                    {
                        Style = config.PointStyle,
                        Size = config.PointSize,
                        OutlineSize = config.PointOutlineSize,
                        Outline = Color.FromArgb(
                            config.PointOutlineColor[0],
                            config.PointOutlineColor[1],
                            config.PointOutlineColor[2],
                            config.PointOutlineColor[3]),
                        PictureUrl = config.PointImage
                    };
                }
                configuration.Transparency = config.Transparency;
                configuration.Color = Color.FromArgb(
                           config.Color[0],
                           config.Color[1],
                           config.Color[2],
                           config.Color[3]);
                var symbolProvider = IocContainer.Resolve<ISymbolProvider>();
                layer.Renderer = new SimpleRenderer(symbolProvider.GetSymbol(configuration));
                // Transparency is treated as a percentage: 0 gives opacity 1 and 100 gives 0.
                layer.Opacity = (100 - configuration.Transparency) / 100;

            }

            // Custom symbology is applied after the declaration, so it wins when both exist.
            var customLayer = message.Layer as CustomOperationalLayer;
            if (customLayer?.SymbologyConfiguration != null)
            {
                var symbolProvider = IocContainer.Resolve<ISymbolProvider>();
                layer.Renderer = new SimpleRenderer(symbolProvider.GetSymbol(customLayer.SymbologyConfiguration));
                layer.Opacity = (100 - customLayer.SymbologyConfiguration.Transparency) / 100;
            }

            if (message.IsLegendSelected)
            {
                var filters = new List<string>();
                if (!string.IsNullOrWhiteSpace(message.Layer.LayerFilter))
                {
                    // Every single-quoted literal in the layer filter becomes a legend filter with
                    // its quotes trimmed. For example, "Type IN ('A','B')" yields A and B.
                    Regex regex = new Regex("'(.*?)'");
                    filters.AddRange(regex.Matches(message.Layer.LayerFilter).Cast<Match>().Select(x => x.Value.Trim('\'')));
                }

                await message.Layer.SetLegendInfos(await layer.GetLegendInfosAsync(), filters);
            }
            
            return layer;
        }

        /// <summary>
        /// Combines the two filters. LayerFilter "A = 1" and custom "B = 2" give "(A = 1) AND (B =
        /// 2)". An empty LayerFilter returns the custom filter as is, and an empty custom filter
        /// gives "(A = 1)".
        /// </summary>
        private string GetFullQuery(OperationalLayer layer)
        {
            if (string.IsNullOrEmpty(layer.LayerFilter))
            {
                return layer.CustomLayerFilter;
            }
            else
            {
                if (layer.CustomLayerFilter != string.Empty)
                {
                    return $"({layer.LayerFilter}) AND ({layer.CustomLayerFilter})";
                }
                else
                {
                    return $"({layer.LayerFilter})";
                }
            }
        }

        /// <summary>
        /// Round-trips the renderer's symbol through JSON using the nested model classes. If no
        /// CIMSolidFill layer exists, it appends a white fill with alpha 0.01 and rebuilds the
        /// symbol. Only members modeled by those classes survive the round trip. Any exception,
        /// such as a renderer that is not a SimpleRenderer, is swallowed and leaves the renderer
        /// unchanged.
        /// </summary>
        private void AddFillToRenderer(Renderer renderer)
        {
            try
            {
                var simpleRenderer = renderer as SimpleRenderer;
                string jsonText = simpleRenderer.Symbol.ToJson();
                SymbolReference obj = JsonConvert.DeserializeObject<SymbolReference>(jsonText);

                if (obj.symbol != null)
                {
                    if (obj.symbol.symbolLayers.Any(x => x.type.Equals(ARCGIS_FILL_TYPE_NAME)))
                    {
                        return;
                    }

                    var fillLayer = new SymbolLayer
                    {
                        color = new float[] { 255, 255, 255, (float)0.01 },
                        type = ARCGIS_FILL_TYPE_NAME,
                        enable = true
                    };
                    obj.symbol.symbolLayers.Add(fillLayer);

                    // Nulls are skipped so that unset model fields are not written back into the
                    // symbol JSON.
                    jsonText = JsonConvert.SerializeObject(obj, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    simpleRenderer.Symbol = Esri.ArcGISRuntime.Symbology.Symbol.FromJson(jsonText);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Property names are lowercase to match the JSON keys. This nested Symbol shadows the
        /// runtime's Symbol, which is why the rebuild above uses the fully qualified name.
        /// </summary>
        private class SymbolReference
        {
            public Symbol symbol { get; set; }

            public string symbolName { get; set; }

            public string type { get; set; }
        }

        private class SymbolLayer
        {
            public string capStyle { get; set; }

            public float[] color { get; set; }

            public bool enable { get; set; }

            public double miterLimit { get; set; }

            public string joinStyle { get; set; }

            public string lineStyle3d { get; set; }

            public string type { get; set; }

            public double width { get; set; }
        }

        private class Symbol
        {
            public List<SymbolLayer> symbolLayers { get; set; }

            public string type { get; set; }
        }
    }
}
