/*
 * Base class for layer symbology: holds the fill color and transparency, plus the change
 * notification that subclass setters raise through OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using WelleLia.CubeBrowser.Annotations;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    [Serializable]
    public class SymbologyConfiguration : INotifyPropertyChanged
    {
        /// <summary>
        /// Threshold below which the subclass double setters treat two values as equal.
        /// </summary>
        public const double TOLERANCE = 0.00000001;
        private double _transparency;
        private Color _color;
        
        public double Transparency
        {
            get => _transparency;
            set
            {
                // Unlike the subclass doubles, transparency is compared exactly, so any
                // difference, however small, raises PropertyChanged.
                if (_transparency.Equals(value))
                    return;

                _transparency = value;
                OnPropertyChanged();
            }
        }
        
        public Color Color
        {
            get => _color;
            set
            {
                if (_color == value)
                    return;

                _color = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Marked NonSerialized so subscribers are not written out with the settings, and the event
        /// is empty after deserialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
