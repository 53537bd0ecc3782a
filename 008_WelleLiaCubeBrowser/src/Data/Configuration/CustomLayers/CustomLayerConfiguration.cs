/*
 * Describes one custom map layer: its identity, parent, sort order, URL, fields, labeling, legend,
 * popup and symbology. Edits are reported through PropertyChanged so that bound views can follow
 * them. Most setters raise the event only when the value really changes. LabelsDeclaration always
 * raises it and also announces LabelVisible, which is derived from it. Changes inside the nested
 * symbology object are forwarded as a change of SymbologyConfiguration; that forwarding is hooked
 * when the object is replaced and again after deserialization, because the event's subscribers are
 * not serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using WelleLia.CubeBrowser.Annotations;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{

    [Serializable]
    public class CustomLayerConfiguration : INotifyPropertyChanged
    {
        #region Members

        private string _labelField;
        private string _labelPlacement;
        private int _id;
        private string _name;
        private int? _parentId;
        private bool _legendVisible;
        private string _labelsDeclaration;

       
        public int GeometryType { get; set; }

        /// <summary>
        ///  This are the fields in the layer which can be used for certain scenerios: e.g. label display or popup display.
        /// </summary>
        public List<string> LayerFields { get; set; }

        public string LabelField
        {
            get { return _labelField; }
            set
            {
                // Equal values return early, so assigning the same label field again raises no
                // event; the other notifying setters follow the same pattern.
                if (_labelField == value) return;
                _labelField = value;
                OnPropertyChanged(nameof(this.LabelField));
            }
        }

        public string LabelPlacement
        {
            get { return _labelPlacement; }
            set
            {
                if (_labelPlacement == value) return;
                _labelPlacement = value;
                OnPropertyChanged(nameof(this.LabelPlacement));
            }
        }

        public int Id
        {
            get { return _id; }
            set
            {
                if (_id == value) return;
                _id = value;
                OnPropertyChanged(nameof(this.Id));
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged(nameof(this.Name));
            }
        }

        /// <summary>
        /// These plain auto-properties raise no change notification, so bindings do not see edits
        /// to LayerUrl or SortOrder.
        /// </summary>
        public string LayerUrl { get; set; }
        public int SortOrder { get; set; }

        public int? ParentId
        {
            get { return _parentId; }
            set
            {
                if (_parentId == value) return;
                _parentId = value;
                OnPropertyChanged(nameof(this.ParentId));
            }
        }

        /// <summary>
        /// Returns true if LabelsDeclaration field is filled
        /// </summary>
        public bool LabelVisible
        {
            // True for any non-empty declaration; a null or empty string means labels are hidden.
            get { return !string.IsNullOrEmpty(LabelsDeclaration); }
        }

        public bool LegendVisible
        {
            get { return _legendVisible; }
            set
            {
                if (_legendVisible == value) return;
                _legendVisible = value;
                OnPropertyChanged(nameof(this.LegendVisible));
            }
        }

        /// <summary>
        /// This is the property which determines whether labels are shown for field splits or not.
        /// </summary>
        public string LabelsDeclaration
        {
            get { return _labelsDeclaration; }
            set
            {
                // There is no equality check, so every assignment, even of the same string, raises
                // both notifications. LabelVisible has to be raised here because it has no setter
                // of its own.
                _labelsDeclaration = value;
                OnPropertyChanged(nameof(this.LabelsDeclaration));
                OnPropertyChanged(nameof(this.LabelVisible));
            }
        }

        public bool IsLoadable { get; set; }
        private SymbologyConfiguration _symbologyConfiguration = new SymbologyConfiguration();

        public MapPopup Popup { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Id is assigned before any handler can subscribe, so its notification reaches no one.
        /// LayerFields starts with a single empty-string entry rather than as an empty list.
        /// </summary>
        public CustomLayerConfiguration(int id)
        {
            Id = id;
            LayerFields = new List<string> { string.Empty };
        }

        public override int GetHashCode()
        {
            // The hash depends on Name alone and is 0 for a null Name, so two layers with the same
            // name hash alike whatever their Id.
            return this.Name?.GetHashCode() ?? 0;
        }

        public SymbologyConfiguration SymbologyConfiguration
        {
            get { return this._symbologyConfiguration; }
            set
            {
                // This is a reference comparison, so assigning the same instance leaves the
                // handler wiring untouched.
                if (this._symbologyConfiguration == value)
                    return;

                // Detach from the old object first so it stops forwarding into this layer; a null
                // value would throw NullReferenceException at the += below.
                _symbologyConfiguration.PropertyChanged -= this.SymbologyConfiguration_PropertyChanged;
                this._symbologyConfiguration = value;
                _symbologyConfiguration.PropertyChanged += this.SymbologyConfiguration_PropertyChanged;
                this.OnPropertyChanged(nameof(SymbologyConfiguration));
            }
        }

#endregion
#region INotifyPropertyChanged

        /// <summary>
        /// Subscribers are excluded from serialization, so a deserialized layer starts with no
        /// listeners.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        [OnDeserialized()]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            // Re-attaches forwarding from the deserialized symbology object, since binary
            // deserialization does not run the constructor.
            this.SymbologyConfiguration.PropertyChanged += this.SymbologyConfiguration_PropertyChanged;
        }

        private void SymbologyConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any inner property change, whatever its name, is raised again as a change of the
            // whole SymbologyConfiguration property.
            OnPropertyChanged(nameof(SymbologyConfiguration));
        }


    }
}
