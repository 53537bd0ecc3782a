// Stand-in for Esri.ArcGISRuntime.Mapping (ArcGIS Runtime SDK for .NET, not served): maps, layers,
// legends, label definitions and identify results as plain objects; nothing is fetched or drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.Symbology;

namespace Esri.ArcGISRuntime.Mapping
{
    public abstract class Layer : Loadable
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();
        public string Name { get; set; } = string.Empty;
        public bool IsVisible { get; set; } = true;
        public double Opacity { get; set; } = 1;
        public double MinScale { get; set; }
        public double MaxScale { get; set; }
        /// <summary>The box around the layer's content; null when it is not known.</summary>
        public virtual Envelope FullExtent => null;
    }

    public class LayerCollection : ObservableCollection<Layer>
    {
    }

    public class LegendInfo
    {
        public LegendInfo(string name, Symbol symbol)
        {
            Name = name;
            Symbol = symbol;
        }

        public string Name { get; }
        public Symbol Symbol { get; }
    }

    public class LabelDefinition
    {
        private readonly string _json;
        private LabelDefinition(string json) { _json = json; }

        public static LabelDefinition FromJson(string json)
        {
            // Only blank text is rejected here, and the JSON is kept as given without being
            // parsed, unlike ArcGIS Runtime, which parses the label definition.
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("Empty label definition", nameof(json));
            return new LabelDefinition(json);
        }

        public string ToJson() => _json;
    }

    public class FeatureLayer : Layer
    {
        private readonly HashSet<Feature> _selected = new HashSet<Feature>();

        public FeatureLayer(Uri featureServiceUri) : this(new ServiceFeatureTable(featureServiceUri)) { }

        public FeatureLayer(FeatureTable featureTable)
        {
            FeatureTable = featureTable;
        }

        public FeatureTable FeatureTable { get; }
        public string DefinitionExpression { get; set; } = string.Empty;
        public Renderer Renderer { get; set; }
        public bool LabelsEnabled { get; set; }
        public IList<LabelDefinition> LabelDefinitions { get; } = new List<LabelDefinition>();
        public IReadOnlyCollection<Feature> SelectedFeatures => _selected;
        public override Envelope FullExtent => FeatureTable?.Extent;

        public override async Task LoadAsync()
        {
            await FeatureTable.LoadAsync();
            await base.LoadAsync();
        }

        /// <summary>One entry for a simple renderer's symbol, none otherwise.</summary>
        public Task<IReadOnlyList<LegendInfo>> GetLegendInfosAsync()
        {
            // ArcGIS Runtime also lists one entry per class of a unique-value or class-breaks
            // renderer; this stub gives none for them.
            IReadOnlyList<LegendInfo> infos = Renderer is SimpleRenderer simple && simple.Symbol != null
                ? new[] { new LegendInfo(Name, simple.Symbol) }
                : new LegendInfo[0];
            return Task.FromResult(infos);
        }

        public void SelectFeature(Feature feature) => _selected.Add(feature);

        public void ClearSelection() => _selected.Clear();
    }

    /// <summary>What an identify found on one layer: its features under the point, or the error that stopped it.</summary>
    public class IdentifyLayerResult
    {
        public IdentifyLayerResult(Layer layerContent, IReadOnlyList<Feature> geoElements, Exception error = null)
        {
            LayerContent = layerContent;
            GeoElements = geoElements;
            Error = error;
        }

        public Layer LayerContent { get; }
        public IReadOnlyList<Feature> GeoElements { get; }
        public Exception Error { get; }
    }

    public class ArcGISSublayer
    {
        /// <summary>
        /// Always empty in this stub, unlike ArcGIS Runtime, which gets the sublayer's legend from
        /// its map service.
        /// </summary>
        public Task<IReadOnlyList<LegendInfo>> GetLegendInfosAsync() => Task.FromResult((IReadOnlyList<LegendInfo>)new LegendInfo[0]);
    }

    public class ArcGISTiledLayer : Layer
    {
        public ArcGISTiledLayer(Uri uri) { Source = uri; }
        public Uri Source { get; }
        public IReadOnlyList<ArcGISSublayer> Sublayers { get; } = new[] { new ArcGISSublayer() };
    }

    public class ArcGISVectorTiledLayer : Layer
    {
        public ArcGISVectorTiledLayer(Uri uri) { Source = uri; }
        public Uri Source { get; }
    }

    public class Basemap
    {
        public Basemap() { }
        public Basemap(Layer baseLayer) { BaseLayers.Add(baseLayer); }
        public LayerCollection BaseLayers { get; } = new LayerCollection();
    }

    public class Map : Loadable
    {
        public Map() { }
        public Map(Basemap basemap) { Basemap = basemap; }
        public Basemap Basemap { get; set; }
        public LayerCollection OperationalLayers { get; } = new LayerCollection();
    }
}
