using System;

namespace Jallalin.ZalnoZa.DataView.MapEssentials
{
    /// <summary>
    /// A layer, or folder of layers, of the map view's layer tree, known by its Guid (the key of
    /// MapSettings.Layers and of MapDisplay's visible layers).
    /// </summary>
    [Serializable]
    public abstract class MapLayerAbstract
    {
        public Guid Guid { get; set; }

        /// <summary>Whether a new map shows the layer.</summary>
        public bool DefaultVisibility { get; set; }
    }

    /// <summary>
    /// A folder of the layer tree; its layers are in Children.
    /// </summary>
    [Serializable]
    public class MapLayerFolder : MapLayerAbstract
    {
        public MapLayerList Children { get; } = new MapLayerList();
    }
}
