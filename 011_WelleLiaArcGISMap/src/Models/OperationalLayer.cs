using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelleLia.ArcGISMap.Enums;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>
    /// A layer or folder of the map's layer tree, as the layer manager, the controller and the
    /// providers see it. Built from the <see cref="MapLayer"/> the map service lists.
    /// </summary>
    public class OperationalLayer : INotifyPropertyChanged
    {
        private bool _hasCustomDefinitionExpression;
        private string _customLayerFilter;
        private string _fullName;

        public OperationalLayer()
        {
        }

        public OperationalLayer(MapLayer layer)
        {
            Id = layer.Id;
            Name = layer.Name;
            Type = (ELayerType)layer.Type;
            ParentId = layer.ParentFolderId;
            SortOrder = layer.SortOrder.ToString();
            LayerUrl = layer.LayerUrl;
            SourceUrl = layer.SourceUrl;
            ServiceType = layer.ServiceType;
            LayerFilter = layer.LayerFilter;
            LayerVisible = layer.LayerVisible;
            LabelVisible = layer.LabelsVisible;
            LegendVisible = layer.LegendVisible;
            LabelsDeclaration = layer.LabelDeclaration;
            SymbolsDeclaration = layer.SymbolDeclaration;
            Popup = layer.Popup;
        }

        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>The name with its folders, e.g. "Wells/Producing"; the name alone until set.</summary>
        public string FullName
        {
            get => _fullName ?? Name;
            set => _fullName = value;
        }

        public ELayerType Type { get; set; }
        public int? ParentId { get; set; }

        /// <summary>Dot-separated numbers, e.g. "12", that order the layer on the map.</summary>
        public string SortOrder { get; set; } = "0";

        public string LayerUrl { get; set; }
        public string SourceUrl { get; set; }
        public string ServiceType { get; set; }
        public string LayerFilter { get; set; }
        public bool LayerVisible { get; set; } = true;
        public bool LabelVisible { get; set; }
        public bool LegendVisible { get; set; }
        public string LabelsDeclaration { get; set; }
        public string SymbolsDeclaration { get; set; }
        public MapPopup Popup { get; set; }
        public double MinScale { get; set; }
        public double MaxScale { get; set; }
        public int BackGroundFeatureLayerId { get; set; }
        public bool AttributeFilterAppliedOnChild { get; set; }

        /// <summary>The legend entries of the layer, after <see cref="SetLegendInfos"/>.</summary>
        public IList<Esri.ArcGISRuntime.Mapping.LegendInfo> LegendInfos { get; private set; } = new List<Esri.ArcGISRuntime.Mapping.LegendInfo>();

        public string CustomLayerFilter
        {
            get => _customLayerFilter;
            set
            {
                _customLayerFilter = value;
                OnPropertyChanged();
            }
        }

        public bool HasCustomDefinitionExpression
        {
            get => _hasCustomDefinitionExpression;
            set
            {
                _hasCustomDefinitionExpression = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A scale of 0 means no limit. MinScale is the most zoomed-out scale (the larger number),
        /// MaxScale the most zoomed-in one.
        /// </summary>
        public bool IsVisibleForScale(double scale)
        {
            return (MinScale <= 0 || scale <= MinScale) && (MaxScale <= 0 || scale >= MaxScale);
        }

        /// <summary>
        /// Keeps the legend entries; with filter values, only the entries named by one of them.
        /// </summary>
        public Task SetLegendInfos(IEnumerable<Esri.ArcGISRuntime.Mapping.LegendInfo> legendInfos, List<string> filters)
        {
            var infos = legendInfos ?? Enumerable.Empty<Esri.ArcGISRuntime.Mapping.LegendInfo>();
            if (filters != null && filters.Count > 0)
                infos = infos.Where(info => filters.Contains(info.Name));
            LegendInfos = infos.ToList();
            OnPropertyChanged(nameof(LegendInfos));
            return Task.CompletedTask;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
