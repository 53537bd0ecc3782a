/*
 * Holds an ordered list of custom layers plus a fixed header entry, and reports changes to
 * listeners. The items live in a BindingList whose ListChanged event keeps each item's SortOrder
 * equal to its 1-based position and forwards edits to items. The Add, Insert, Remove and Sort
 * wrappers raise PropertyChanged with a CustomLayersEventArgs naming the change. After binary
 * deserialization the list is rebuilt and its handler reattached, and Initialize then announces
 * loaded layers through the MVVM Light messenger.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.CubeBrowser.Annotations;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    [Serializable]
    public class CustomLayersConfiguration : INotifyPropertyChanged
    {
        public const string CUSTOM_LAYERS = "Custom Layers";
        private BindingList<CustomLayerConfiguration> _customLayers = new BindingList<CustomLayerConfiguration>();
        /// <summary>
        /// Header entry kept outside CustomLayers; its SortOrder of 0 puts it ahead of the
        /// renumbered items, which start at 1.
        /// </summary>
        public CustomLayerConfiguration CustomLayerHeader;

        public CustomLayersConfiguration()
        {
            CustomLayerHeader =
                new CustomLayerConfiguration(
                    CUSTOM_LAYERS.GetHashCode())
                {
                    SortOrder = 0,
                    Name = CUSTOM_LAYERS,
                    Id = CUSTOM_LAYERS.GetHashCode()
                };
            // A binary deserializer does not run this constructor, so OnDeserializedMethod has to
            // attach this handler again.
            CustomLayers.ListChanged += CustomLayers_ListChanged;
        }

        private void CustomLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                // Adds and deletes shift positions, so every item is renumbered; an item edit is
                // forwarded as a Changed event carrying the item at NewIndex.
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                    ResetSortOrder();
                    break;
                case ListChangedType.ItemChanged:
                    var item = CustomLayers[e.NewIndex];
                    OnPropertyChanged(nameof(CustomLayersConfiguration),
                        new CustomLayersEventArgs(CustomLayersEvents.Changed, item));
                    break;
            }
        }

        public BindingList<CustomLayerConfiguration> CustomLayers
        {
            get => _customLayers;
            set
            {
                if (_customLayers == value)
                    return;

                _customLayers = value;
                OnPropertyChanged(nameof(CustomLayersConfiguration));
            }
        }

        /// <summary>
        /// The list Add already triggers renumbering through ListChanged; this wrapper also raises
        /// Added, which a direct CustomLayers.Add does not.
        /// </summary>
        public void Add(CustomLayerConfiguration item)
        {
            CustomLayers.Add(item);
            OnPropertyChanged(nameof(CustomLayersConfiguration),
                new CustomLayersEventArgs(CustomLayersEvents.Added, item));
        }

        public void Insert(int index, CustomLayerConfiguration item)
        {
            CustomLayers.Insert(index, item);
            OnPropertyChanged(nameof(CustomLayersConfiguration),
                new CustomLayersEventArgs(CustomLayersEvents.Added, item));
        }

        public void Remove(CustomLayerConfiguration item)
        {
            CustomLayers.Remove(item);
            OnPropertyChanged(nameof(CustomLayersConfiguration),
                new CustomLayersEventArgs(CustomLayersEvents.Removed, item));
        }

        public void Sort()
        {
            ResetSortOrder();
            OnPropertyChanged(nameof(CustomLayersConfiguration), new CustomLayersEventArgs(CustomLayersEvents.Sorted, null));
        }

        /// <summary>
        /// Numbers items from 1 by position, so a list of three gets 1, 2 and 3. The handler is
        /// detached meanwhile so that a ListChanged raised by the SortOrder writes is not forwarded
        /// as a Changed event.
        /// </summary>
        private void ResetSortOrder()
        {
            CustomLayers.ListChanged -= CustomLayers_ListChanged;
            foreach (var item in CustomLayers)
            {
                item.SortOrder = CustomLayers.IndexOf(item) + 1;
            }

            CustomLayers.ListChanged += CustomLayers_ListChanged;
        }

        /// <summary>
        /// Sends CustomLayersInitMessage only when at least one layer exists; an empty list sends
        /// nothing.
        /// </summary>
        public void Initialize()
        {
            if (CustomLayers.Count > 0)
                Messenger.Default.Send(new CustomLayersInitMessage());
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null, CustomLayersEventArgs args = null)
        {
            PropertyChanged?.Invoke(this, new CustomLayersPropertyChangedEventArgs(propertyName, args));
        }

        /// <summary>
        /// Deserialization skips the constructor and its subscription, so the list is rebuilt and
        /// ListChanged is attached here.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            CustomLayers = new BindingList<CustomLayerConfiguration>(CustomLayers);
            CustomLayers.ListChanged += CustomLayers_ListChanged;
        }
    }
}
