/*
 * Polygon symbol settings: an outline width and color on top of the shared fill color and
 * transparency, each raising PropertyChanged only when its value changes.
 */
using System;
using System.Drawing;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    [Serializable]
    public class PolygonSymbologyConfiguration : SymbologyConfiguration
    {
        private const double DEF_OUTLINE_WIDTH = 1;

        private double _outlineWidth;
        private Color _outlineColor;

        public double OutlineWidth
        {
            get => _outlineWidth;
            set
            {
                // A width within TOLERANCE of the current one is treated as unchanged.
                if (Math.Abs(_outlineWidth - value) < TOLERANCE)
                    return;

                _outlineWidth = value;
                OnPropertyChanged();
            }
        }

        public Color OutlineColor
        {
            get => _outlineColor;
            set
            {
                if (_outlineColor == value)
                    return;
                _outlineColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to a black outline 1 wide and a random fill color.
        /// </summary>
        public PolygonSymbologyConfiguration()
        {
            OutlineWidth = DEF_OUTLINE_WIDTH;
            OutlineColor = Color.Black;
            Color = CustomLayerColors.GetRandomColor();
        }
    }
}
