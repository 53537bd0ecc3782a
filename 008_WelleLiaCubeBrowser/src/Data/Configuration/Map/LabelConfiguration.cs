/*
 * Holds the serializable settings for map labels: which labels to show, how many in top-N mode,
 * and the font, raising PropertyChanged whenever a setter actually changes a value. Changing
 * DisplayType overwrites DisplayTop, so a caller setting both should set DisplayType first.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using WelleLia.CubeBrowser.Annotations;

namespace WelleLia.CubeBrowser.Data.Configuration.Map
{
    [System.Serializable]
    public class LabelConfiguration : INotifyPropertyChanged
    {
        private const int DEFAULT_LABEL_NUMBER = 50;

        /// <summary>
        /// Arial at 8 points until another font is assigned.
        /// </summary>
        private Font _font = new Font(new FontFamily("Arial"), 8);

        private EMapLabelDisplayType _displayType;

        public EMapLabelDisplayType DisplayType
        {
            get => _displayType;
            set
            {
                if (_displayType != value)
                {
                    // DisplayTop is written through its field below, so listeners get a
                    // DisplayType notification but none for DisplayTop.
                    _displayType = value;

                    // set default value for top N
                    _displayTop = _displayType == EMapLabelDisplayType.TopN ? (int?)DEFAULT_LABEL_NUMBER : null;

                    OnPropertyChanged();
                }
            }
        }

        private int? _displayTop;

        public int? DisplayTop
        {
            get => _displayTop;
            set
            {
                if (_displayTop != value)
                {
                    _displayTop = value;
                    OnPropertyChanged();
                }
            }
        }

        public Font Font
        {
            get => _font; set
            {
                if (_font != value)
                {
                    _font = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Goes through the setter, so DisplayTop is only reset if Largest differs from the field's
        /// default enum value.
        /// </summary>
        public LabelConfiguration()
        {
            DisplayType = EMapLabelDisplayType.Largest;
        }

        public LabelConfiguration(EMapLabelDisplayType displayType)
        {
            DisplayType = displayType;
        }

        public override string ToString()
        {
            // With no font the result is empty; otherwise, for the default font, it reads "(Arial,
            // 8)".
            if (Font == null)
            {
                return string.Empty;
            }

            return $"({Font.Name}, {Font.SizeInPoints})";
        }

        [field: System.NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
