/*
 * Point symbol settings: a style name, an optional picture URL, a size, and an outline color and
 * width, added to the shared color and transparency. Each setter stores the value and raises
 * PropertyChanged only when the value differs from the current one.
 */
using System;
using System.Drawing;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    [Serializable]
    public class PointSymbologyConfiguration : SymbologyConfiguration
    {
        private const string DEF_STYLE = "Circle";
        private const double DEF_SIZE = 10;
        private const double DEF_OUTLINE_WIDTH = 1;

        private string _style;
        private string _pictureUrl;
        private double _size;
        private Color _outline;
        private double _outlineSize;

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

        public string PictureUrl
        {
            get => _pictureUrl;
            set
            {
                if (_pictureUrl == value)
                    return;

                _pictureUrl = value;
                OnPropertyChanged();
            }
        }

        public double Size
        {
            get => _size;
            set
            {
                // Doubles compare within TOLERANCE, so changing a size of 10 to 10.000000001
                // raises no event.
                if (Math.Abs(_size - value) < TOLERANCE)
                    return;

                _size = value;
                OnPropertyChanged();
            }
        }

        public Color Outline
        {
            get => _outline;
            set
            {
                // Color equality also compares how a color was created, so Color.Black and an ARGB
                // black with the same channels count as different.
                if (_outline == value)
                    return;

                _outline = value;
                OnPropertyChanged();
            }
        }

        public double OutlineSize
        {
            get => _outlineSize;
            set
            {
                if (Math.Abs(_outlineSize - value) < TOLERANCE)
                    return;

                _outlineSize = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults are Circle, size 10, a black outline 1 wide, a random fill color and no picture
        /// URL.
        /// </summary>
        public PointSymbologyConfiguration()
        {
            Style = DEF_STYLE;
            Size = DEF_SIZE;
            OutlineSize = DEF_OUTLINE_WIDTH;
            Outline = Color.Black;
            Color = CustomLayerColors.GetRandomColor();
        }
    }
}
