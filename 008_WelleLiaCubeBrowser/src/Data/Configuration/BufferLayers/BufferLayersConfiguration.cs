using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace WelleLia.CubeBrowser.Data.Configuration.BufferLayers
{
    /// <summary>
    /// The buffer layers drawn on the map, saved with the map configuration.
    /// </summary>
    [Serializable]
    public class BufferLayersConfiguration
    {
        public BindingList<BufferSettings> BufferLayers { get; } = new BindingList<BufferSettings>();

        public void Remove(BufferSettings item)
        {
            BufferLayers.Remove(item);
        }
    }

    /// <summary>
    /// One buffer drawn around features selected on a layer: its layer ids, distance, colours
    /// and the features it was drawn from.
    /// </summary>
    [Serializable]
    public class BufferSettings
    {
        public int Id { get; set; }
        public int LayerId { get; set; }
        public Guid BufferId { get; set; }
        public string BufferLayerName { get; set; }
        public double BufferDistance { get; set; }
        public double OutlineWidth { get; set; }
        public Color BufferColor { get; set; }
        public Color OutlineColor { get; set; }
        public int Transparent { get; set; }
        public bool UseGeodesicCurveType { get; set; }
        public bool DissolveBuffer { get; set; }

        /// <summary>
        /// The map features the buffer was drawn around; they live only while the map is open
        /// and are not saved.
        /// </summary>
        [field: NonSerialized]
        public IEnumerable<Esri.ArcGISRuntime.Data.Feature> SelectedFeatures { get; set; }
    }
}
