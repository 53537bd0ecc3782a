/*
 * Holds the serializable legend settings: whether the legend is shown, whether its order is
 * inverted, an optional top count and a pattern size. Each setter stores the value and raises
 * PropertyChanged only when it differs from the current one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using WelleLia.CubeBrowser.Annotations;

namespace WelleLia.CubeBrowser.Data.Configuration.Map
{
    [System.Serializable]
    public class LegendConfiguration : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true, matching the DefaultValue attribute below.
        /// </summary>
        private bool _showLegend = true;

        [DefaultValue(true)]
        public bool ShowLegend
        {
            get => _showLegend;
            set
            {
                if (value != _showLegend)
                {
                    _showLegend = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool _invertOrder;
        public bool InvertOrder
        {
            get => _invertOrder;
            set
            {
                if (value != _invertOrder)
                {
                    _invertOrder = value;
                    OnPropertyChanged();
                }
            }
        }

        private int? _showTop;

        public int? ShowTop
        {
            get => _showTop;
            set
            {
                if (value != _showTop)
                {
                    _showTop = value;
                    OnPropertyChanged();
                }
            }
        }

        private double _patternSize;

        public double PatternSize
        {
            get => _patternSize;
            set
            {
                // With != on a double, assigning NaN counts as a change every time and raises the
                // event again.
                if (_patternSize != value)
                {
                    _patternSize = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Marking the backing field non-serialized keeps the subscribers out of the serialized
        /// legend, so a deserialized copy starts with no handlers.
        /// </summary>
        [field: System.NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
