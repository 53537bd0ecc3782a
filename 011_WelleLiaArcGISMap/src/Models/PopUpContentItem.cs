using System.Collections.Generic;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Mapping;

namespace WelleLia.ArcGISMap.Models
{
    /// <summary>One page of the pop-up: a clicked feature and the attributes to show for it.</summary>
    public class PopUpContentItem
    {
        public string Title { get; set; }
        public IDictionary<string, object> Attributes { get; set; }
        public Feature Feature { get; set; }
        public FeatureLayer FeatureLayer { get; set; }
    }
}
