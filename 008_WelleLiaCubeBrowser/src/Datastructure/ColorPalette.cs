using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Text;
using WelleLia.CubeBrowser.Annotations;
using WelleLia.CubeBrowser.Helpers;

namespace WelleLia.CubeBrowser.Datastructure
{
    /// <summary>
    /// How the palette picks fill colours: the members' own patterns, shades of one colour, hues
    /// spread over the series, colours seeded from Salt and the member name, or greys.
    /// </summary>
    public enum FillType
    {
        Pattern = 0,
        MonoColor = 1,
        ColorSpread = 2,
        CustomColors = 3,
        BlackWhite = 4
    }

    /// <summary>
    /// The base colour of the MonoColor fill.
    /// </summary>
    public enum MonoColor
    {
        Blue = 0,
        Green = 1,
        Orange = 2
    }

    /// <summary>
    /// Colours of the map charts. Each change raises PropertyChanged, unless it falls between
    /// StartSuspendChange and EndSuspendChange, which then raises one PropertyChanged for all.
    /// </summary>
    [Serializable]
    public class ColorPalette : INotifyPropertyChanged
    {
        private FillType _fillType = FillType.Pattern;
        private MonoColor _monoColor = MonoColor.Blue;
        private bool _drawText = true;
        private bool _transparentFill;
        private float _transparentValue = 0.3f;
        private bool _drawBorder = true;
        private float _saturation = 1f;
        private string _salt = string.Empty;
        /// <summary>Stays false in a palette read from a file saved before palettes held this field.</summary>
        [System.Runtime.Serialization.OptionalField] private bool _initialized = true;

        [NonSerialized] private int _suspendCount;
        [NonSerialized] private bool _changedWhileSuspended;

        public FillType FillType { get => _fillType; set => Set(ref _fillType, value); }
        public MonoColor MonoColor { get => _monoColor; set => Set(ref _monoColor, value); }
        /// <summary>Whether Pattern fills show the member's text.</summary>
        public bool DrawText { get => _drawText; set => Set(ref _drawText, value); }
        public bool TransparentFill { get => _transparentFill; set => Set(ref _transparentFill, value); }
        /// <summary>Transparency of a transparent fill, 0 (opaque) to 1 (invisible).</summary>
        public float TransparentValue { get => _transparentValue; set => Set(ref _transparentValue, value); }
        public bool DrawBorder { get => _drawBorder; set => Set(ref _drawBorder, value); }
        /// <summary>Colour strength, 0 (grey) to 1 (full colour).</summary>
        public float Saturation { get => _saturation; set => Set(ref _saturation, value); }
        /// <summary>Seed text of the CustomColors fill; another seed gives other colours.</summary>
        public string Salt { get => _salt; set => Set(ref _salt, value); }
        /// <summary>False for a palette from an older file; the reader then puts a new palette in its place.</summary>
        public bool IsInitialized => _initialized;

        public void StartSuspendChange()
        {
            _suspendCount++;
        }

        public void EndSuspendChange()
        {
            if (_suspendCount > 0)
                _suspendCount--;
            if (_suspendCount == 0 && _changedWhileSuspended)
            {
                _changedWhileSuspended = false;
                OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// The fill of series index out of count: a texture of the member's text for Pattern
        /// fills of a known pattern, otherwise a solid colour.
        /// </summary>
        public Brush GetBrush(PatternInfo pattern, int index, int count)
        {
            if (FillType == FillType.Pattern && DrawText && pattern != null && pattern.InfoExists)
            {
                var bitmap = BmpGenerator.GenerateBmp(pattern.ShowName ?? pattern.Name ?? "",
                    pattern.RedBackground, pattern.GreenBackground, pattern.BlueBackground,
                    pattern.RedBackground, pattern.GreenBackground, pattern.BlueBackground,
                    pattern.RedText, pattern.GreenText, pattern.BlueText,
                    pattern.FontName ?? "Arial", Math.Max(1, pattern.FontSize), pattern.FontStyle,
                    pattern.Height, pattern.WhiteSpace, 1);
                return new TextureBrush(bitmap);
            }
            return new SolidBrush(GetColor(pattern, index, count));
        }

        /// <summary>
        /// The outline of series index out of count; a border pen is darker than the fill.
        /// </summary>
        public Pen GetPen(PatternInfo pattern, bool border, int index, int count)
        {
            var color = GetColor(pattern, index, count);
            if (border)
                color = BmpGenerator.ChangeBrightness(color, -0.4f);
            return new Pen(color, 1f);
        }

        public Brush GetTransparentBrush(Brush brush)
        {
            int alpha = Alpha();
            if (brush is SolidBrush solid)
                return new SolidBrush(Color.FromArgb(alpha, solid.Color));
            if (brush is TextureBrush texture)
            {
                var source = texture.Image;
                var bitmap = new Bitmap(source.Width, source.Height);
                using (var g = Graphics.FromImage(bitmap))
                using (var attributes = new ImageAttributes())
                {
                    attributes.SetColorMatrix(new ColorMatrix { Matrix33 = alpha / 255f });
                    g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                }
                return new TextureBrush(bitmap);
            }
            return brush;
        }

        public Pen GetTransparentPen(Pen pen)
        {
            return new Pen(Color.FromArgb(Alpha(), pen.Color), pen.Width);
        }

        private int Alpha()
        {
            return Math.Max(0, Math.Min(255, (int)Math.Round(255 * (1 - TransparentValue))));
        }

        private Color GetColor(PatternInfo pattern, int index, int count)
        {
            if (count < 1) count = 1;
            float position = count > 1 ? (float)index / (count - 1) : 0f;
            Color color;
            switch (FillType)
            {
                case FillType.Pattern:
                    color = pattern != null && pattern.InfoExists
                        ? Color.FromArgb(pattern.RedBackground, pattern.GreenBackground, pattern.BlueBackground)
                        : FromHue(360f * index / count);
                    break;
                case FillType.MonoColor:
                    var baseColor = MonoColor == MonoColor.Green ? Color.FromArgb(40, 150, 60)
                        : MonoColor == MonoColor.Orange ? Color.FromArgb(240, 130, 20)
                        : Color.FromArgb(30, 90, 200);
                    // From 30% darker for the first series to 40% lighter for the last.
                    color = BmpGenerator.ChangeBrightness(baseColor, position * 0.7f - 0.3f);
                    break;
                case FillType.CustomColors:
                    // The hue comes from the seed and the member name, so a member keeps its
                    // colour in every chart until the seed changes.
                    var key = (Salt ?? "") + (pattern != null && pattern.Name != null ? pattern.Name : index.ToString());
                    color = FromHue(new SuperFastHash().Hash(Encoding.Unicode.GetBytes(key)) % 360);
                    break;
                case FillType.BlackWhite:
                    int grey = 40 + (int)(180 * position);
                    color = Color.FromArgb(grey, grey, grey);
                    break;
                default:
                    color = FromHue(360f * index / count);
                    break;
            }
            return Saturate(color);
        }

        private static Color FromHue(float hue)
        {
            // HSV with saturation 0.75 and value 0.9.
            float v = 0.9f, s = 0.75f;
            float c = v * s;
            float x = c * (1 - Math.Abs(hue / 60f % 2 - 1));
            float m = v - c;
            float r, g, b;
            if (hue < 60) { r = c; g = x; b = 0; }
            else if (hue < 120) { r = x; g = c; b = 0; }
            else if (hue < 180) { r = 0; g = c; b = x; }
            else if (hue < 240) { r = 0; g = x; b = c; }
            else if (hue < 300) { r = x; g = 0; b = c; }
            else { r = c; g = 0; b = x; }
            return Color.FromArgb((int)((r + m) * 255), (int)((g + m) * 255), (int)((b + m) * 255));
        }

        private Color Saturate(Color color)
        {
            float s = Math.Max(0f, Math.Min(1f, Saturation));
            float grey = (color.R + color.G + color.B) / 3f;
            return Color.FromArgb(color.A,
                (int)(grey + (color.R - grey) * s),
                (int)(grey + (color.G - grey) * s),
                (int)(grey + (color.B - grey) * s));
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value)) return;
            field = value;
            if (_suspendCount > 0)
                _changedWhileSuspended = true;
            else
                OnPropertyChanged(propertyName);
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
