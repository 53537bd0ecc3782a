/*
 * Plain data for a map layer definition: its source, filter, folder placement, sort order,
 * visibility of layer, labels and legend, label and symbol declarations, and an optional popup
 * listing which fields to show.
 */
using System;
using System.Collections.Generic;

namespace WelleLia.CubeBrowser.Data.Map
{
    public class MapLayer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Type { get; set; }
        public string ArcGisPortalLayerId { get; set; }
        public string LayerUrl { get; set; }
        public string LayerFilter { get; set; }
        public int? ParentFolderId { get; set; }
        public int SortOrder { get; set; }
        public bool LayerVisible { get; set; }
        public bool LabelsVisible { get; set; }
        public bool LegendVisible { get; set; }
        public string LabelDeclaration { get; set; }
        public MapPopup Popup { get; set; }
        public string SymbolDeclaration { get; set; }
        public string ServiceType { get; set; }
        public string SourceUrl { get; set; }
    }

    [Serializable]
    public class MapPopup
    {
        public int Id { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Starts as an empty list, so a new popup has no attributes rather than a null list.
        /// </summary>
        public IList<MapPopupAttribute> Attributes { get; set; } = new List<MapPopupAttribute>();
    }

    [Serializable]
    public class MapPopupAttribute
    {
        public int Id { get; set; }
        public string FieldName { get; set; }
        public string FieldAlias { get; set; }
        public bool IsVisible { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Points back to the owning popup, so an attribute and its popup refer to each other.
        /// </summary>
        public MapPopup Popup { get; set; }
    }
}
