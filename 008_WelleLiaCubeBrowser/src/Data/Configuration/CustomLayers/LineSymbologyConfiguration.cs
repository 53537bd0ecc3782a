/*
 * Line symbol settings: a style name and a stroke width on top of the shared color and
 * transparency, each raising PropertyChanged only when its value changes.
 */
using System;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    [Serializable]
    public class LineSymbologyConfiguration : SymbologyConfiguration
    {
        private const string DEF_STYLE = "Solid";
        private const double DEF_WIDTH = 1;

        private string _style;
        private double _width;

        public string Style
        {
            get => _style;
            set
            {
                if (_style == value)
                    return;

                _style = value;
                OnPropertyChanged();
            }
        }

        public double Width
        {
            get => _width;
            set
            {
                // Changes smaller than TOLERANCE are ignored, so setting 1.000000005 when the
                // width is 1 raises nothing.
                if (Math.Abs(_width - value) < TOLERANCE)
                    return;

                _width = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults are Solid, width 1 and a random color.
        /// </summary>
        public LineSymbologyConfiguration()
        {
            Style = DEF_STYLE;
            Width = DEF_WIDTH;
            Color = CustomLayerColors.GetRandomColor();
        }
    }
}
