/*
 * Wraps one popup entry (a title, an attribute table, a feature layer and a feature) as a bindable
 * view model. It copies each value from a PopUpContentItem and raises a change notification
 * whenever one is reassigned later.
 */
using System.Collections.Generic;
using Esri.ArcGISRuntime.Data;
using Esri.ArcGISRuntime.Mapping;
using GalaSoft.MvvmLight;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.ViewModels
{
    public class PopUpContentItemViewModel : ViewModelBase
    {
        private string _title;
        private IDictionary<string, object> _attributes;
        /// <summary>
        /// The layer that holds Feature. PopUpViewModel calls SelectFeature and ClearSelection on
        /// it, so it has to be non-null for every entry shown.
        /// </summary>
        private FeatureLayer _featureLayer;
        private Feature _feature;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        public IDictionary<string, object> Attributes
        {
            get { return _attributes; }
            set
            {
                _attributes = value;
                RaisePropertyChanged("Attributes");
            }
        }

        public FeatureLayer FeatureLayer
        {
            get { return _featureLayer; }
            set
            {
                _featureLayer = value;
                RaisePropertyChanged("FeatureLayer");
            }
        }

        public Feature Feature
        {
            get { return _feature; }
            set
            {
                _feature = value;
                RaisePropertyChanged("Feature");
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so no PropertyChanged fires during construction, and
        /// a null item throws NullReferenceException. The dictionary reference is shared with the
        /// item, so changes made through either one are seen by both.
        /// </summary>
        public PopUpContentItemViewModel(PopUpContentItem item)
        {
            _title = item.Title;
            _attributes = item.Attributes;
            _featureLayer = item.FeatureLayer;
            _feature = item.Feature;
        }
    }
}
