/*
 * Keeps a map view's state: basemap, scale, center point, lists of layer ids whose layer, legend
 * or labels are shown, per-layer custom filter strings and an auto-zoom flag. The Set methods keep
 * each id list free of duplicates and drop a filter when it is cleared. NormalizeVisibleLayers
 * removes the ids of layers that no longer exist.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using WelleLia.CubeBrowser.Annotations;

namespace WelleLia.CubeBrowser.Data.Map
{
    [Serializable]
    public class MapState:INotifyPropertyChanged
    {
        public int BasemapId { get; set; }
        public double Scale { get; set; }
        public PointF CenterPoint { get; set; }

        public List<int> VisibleLayerIds { get; set; } = new List<int>();
        public List<int> VisibleLegendLayerIds { get; set; } = new List<int>();
        public List<int> VisibleLabelLayerIds { get; set; } = new List<int>();
        public Dictionary<int,String> CustomLayerFilters { get; set; } = new Dictionary<int, string>();

        public bool AutoZoom { get; set; }

        /// <summary>
        /// The field behind the event is not serialized, so subscribers are not written out along
        /// with the state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void SetLayerVisibility(int layerId, bool visible)
        {
            this.SetVisibility(this.VisibleLayerIds, layerId, visible);
        }

        public void SetLegendVisibility(int layerId, bool visible)
        {
            this.SetVisibility(this.VisibleLegendLayerIds, layerId, visible);
        }

        public void SetLabelVisibility(int layerId, bool visible)
        {
            this.SetVisibility(this.VisibleLabelLayerIds, layerId, visible);
        }

        /// <summary>
        /// An id stays only if some existing id equals it, so an empty sequence removes every id.
        /// The sequence is walked once per listed id.
        /// </summary>
        public void NormalizeVisibleLayers(IEnumerable<int> existingLayerIds)
        {
            this.VisibleLayerIds.RemoveAll(layerId => existingLayerIds.All(existingId => existingId != layerId));
            this.VisibleLegendLayerIds.RemoveAll(layerId => existingLayerIds.All(existingId => existingId != layerId));
            this.VisibleLabelLayerIds.RemoveAll(layerId => existingLayerIds.All(existingId => existingId != layerId));
        }

        /// <summary>
        /// Adds the id only when absent and removes it only when present, so repeated calls leave
        /// at most one entry per id.
        /// </summary>
        private void SetVisibility(List<int> layerIds, int layerId, bool visible)
        {
            if (visible)
            {
                if (!layerIds.Contains(layerId))
                {
                    layerIds.Add(layerId);
                }
            }
            else
            {
                if (layerIds.Contains(layerId))
                {
                    layerIds.Remove(layerId);
                }
            }
        }

        /// <summary>
        /// A null or empty filter removes the layer's entry; any other value adds an entry or
        /// replaces the existing one.
        /// </summary>
        public void SetCustomLayerFilter(int layerId, string customFilter)
        {
            if (string.IsNullOrEmpty(customFilter))
            {
                this.RemoveCustomLayerFilter(layerId);
            }
            else
            {
                if (this.CustomLayerFilters.ContainsKey(layerId))
                {
                    this.CustomLayerFilters[layerId] = customFilter;
                }
                else
                {
                    this.CustomLayerFilters.Add(layerId, customFilter);
                }
            }
        }

        private void RemoveCustomLayerFilter(int layerId)
        {
            if (!this.CustomLayerFilters.ContainsKey(layerId))
                return;
            this.CustomLayerFilters.Remove(layerId);
        }

        /// <summary>
        /// Binary deserialization does not run field initializers, so a stream without this
        /// dictionary leaves it null; it is then replaced with an empty one.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            if(this.CustomLayerFilters!=null)
                return;

            this.CustomLayerFilters = new Dictionary<int, string>();
        }
    }
}
