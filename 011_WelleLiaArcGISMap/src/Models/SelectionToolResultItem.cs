/*
 * One measurement line for display: a caption plus either a formatted number with its unit or a
 * preset text. ValueWithUnit prefers the explicitly set text and otherwise formats Value with the
 * configured decimal count. Setting Value or Unit also raises a change for ValueWithUnit so bound
 * views refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WelleLia.CubeBrowser.Annotations;
using WelleLia.CubeBrowser.Data.Configuration;

namespace WelleLia.ArcGISMap.Models
{
    public class SelectionToolResultItem : INotifyPropertyChanged
    {
        private readonly MapConfiguration _configuration;
        private string _caption;
        private double _value;
        private string _unit;
        private string _valueWithUnit;

        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value;
                OnPropertyChanged();
            }
        }

        public double Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ValueWithUnit));
            }
        }

        public string Unit
        {
            get => _unit;
            set
            {
                _unit = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ValueWithUnit));
            }
        }

        public string ValueWithUnit
        {
            get
            {
                // An empty string counts as unset, so assigning "" falls back to the formatted
                // number.
                if (!string.IsNullOrEmpty(_valueWithUnit))
                    return _valueWithUnit;
                // With MeasurementDecimalDigits 2, Value 3.14159 and Unit "km" give "3.14 km"; the
                // N format also adds the current culture's group separators, and _configuration
                // must not be null here.
                return Value.ToString($"N{_configuration.MeasurementDecimalDigits}") + " " + Unit;
            }
            set
            {
                // Raises only ValueWithUnit's change; Value and Unit keep their earlier values.
                _valueWithUnit = value;
                OnPropertyChanged();
            }
        }

        public SelectionToolResultItem(MapConfiguration configuration)
        {
            _configuration = configuration;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
