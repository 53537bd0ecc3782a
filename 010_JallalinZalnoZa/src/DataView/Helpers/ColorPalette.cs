using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Text;
using WelleLia.CubeBrowser.Helpers;
using PatternInfo = WelleLia.CubeBrowser.Datastructure.PatternInfo;

namespace Jallalin.ZalnoZa.DataView.Helpers
{
    /// <summary>
    /// Fill colours of a chart or of the older map: the members' own patterns, a fade from
    /// ColorFadeStart to ColorFadeEnd (picking a MonoColor sets both ends), hues spread over the
    /// series, colours seeded from Salt and the member name, or greys. Each change raises Change
    /// and PropertyChanged, unless it falls between StartSuspendChange and EndSuspendChange, which
    /// then raises them once for all. Saved with its configuration by BinaryFormatter.
    /// </summary>
    [Serializable]
    public class ColorPalette : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised for a change that every palette shows (not tied to one palette's settings).
        /// </summary>
        public static event ColorPaletteChangeHandler GlobalChange;

        [field: NonSerialized]
        public event ColorPaletteChangeHandler Change;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        [NonSerialized] private int suspendCount;
        [NonSerialized] private bool changedWhileSuspended;

        // True in every palette the constructor made; a palette read from a stream saved before
        // palettes held it reads false (FileHandler then replaces it).
        [System.Runtime.Serialization.OptionalField] private bool initialized = true;

        private FillType fillType = FillType.Pattern;
        private MonoColor monoColor = MonoColor.Blue;
        private Color colorFadeStart = Color.FromArgb(20, 60, 140);
        private Color colorFadeEnd = Color.FromArgb(170, 200, 245);
        private bool drawText = true;
        private bool drawBorder = true;
        private bool transparentFill;
        private float transparentValue = 0.3f;
        private float saturation = 1f;
        private bool fullSaturation;
        private string salt = string.Empty;

        public bool IsInitialized { get { return initialized; } }

        public FillType FillType { get { return fillType; } set { Set(ref fillType, value); } }

        /// <summary>
        /// The hue of the ColorFade fill: setting it sets ColorFadeStart and ColorFadeEnd to that
        /// hue's dark and light ends.
        /// </summary>
        public MonoColor MonoColor
        {
            get { return monoColor; }
            set
            {
                StartSuspendChange();
                Set(ref monoColor, value);
                switch (value)
                {
                    case MonoColor.Green:
                        ColorFadeStart = Color.FromArgb(20, 90, 35);
                        ColorFadeEnd = Color.FromArgb(170, 225, 170);
                        break;
                    case MonoColor.Orange:
                        ColorFadeStart = Color.FromArgb(150, 65, 0);
                        ColorFadeEnd = Color.FromArgb(255, 205, 150);
                        break;
                    case MonoColor.Blue:
                        ColorFadeStart = Color.FromArgb(20, 60, 140);
                        ColorFadeEnd = Color.FromArgb(170, 200, 245);
                        break;
                }
                EndSuspendChange();
            }
        }

        /// <summary>Colour of the first series of a ColorFade fill.</summary>
        public Color ColorFadeStart { get { return colorFadeStart; } set { Set(ref colorFadeStart, value); } }
        /// <summary>Colour of the last series of a ColorFade fill.</summary>
        public Color ColorFadeEnd { get { return colorFadeEnd; } set { Set(ref colorFadeEnd, value); } }
        /// <summary>Whether Pattern fills show the member's text.</summary>
        public bool DrawText { get { return drawText; } set { Set(ref drawText, value); } }
        public bool DrawBorder { get { return drawBorder; } set { Set(ref drawBorder, value); } }
        public bool TransparentFill { get { return transparentFill; } set { Set(ref transparentFill, value); } }
        /// <summary>Transparency of a transparent fill, 0 (opaque) to 1 (invisible).</summary>
        public float TransparentValue { get { return transparentValue; } set { Set(ref transparentValue, value); } }
        /// <summary>Colour strength, 0 (grey) to 1 (full colour); not used while FullSaturation is on.</summary>
        public float Saturation { get { return saturation; } set { Set(ref saturation, value); } }
        /// <summary>Draw every colour at full strength, whatever Saturation holds.</summary>
        public bool FullSaturation { get { return fullSaturation; } set { Set(ref fullSaturation, value); } }
        /// <summary>Seed text of the CustomPalette fill; another seed gives other colours.</summary>
        public string Salt { get { return salt; } set { Set(ref salt, value); } }

        public void StartSuspendChange()
        {
            suspendCount++;
        }

        public void EndSuspendChange()
        {
            if (suspendCount > 0)
                suspendCount--;
            if (suspendCount == 0 && changedWhileSuspended)
            {
                changedWhileSuspended = false;
                OnChanged(string.Empty);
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
        /// The outline of series index out of count, width pixels wide; a border pen is darker
        /// than the fill.
        /// </summary>
        public Pen GetPen(PatternInfo pattern, bool border, int index, int count, float width)
        {
            var color = GetColor(pattern, index, count);
            if (border)
                color = BmpGenerator.ChangeBrightness(color, -0.4f);
            return new Pen(color, width);
        }

        public Brush GetTransparentBrush(Brush brush)
        {
            int alpha = Math.Max(0, Math.Min(255, (int)Math.Round(255 * (1 - TransparentValue))));
            if (brush is SolidBrush)
                return new SolidBrush(Color.FromArgb(alpha, ((SolidBrush)brush).Color));
            if (brush is TextureBrush)
            {
                var source = ((TextureBrush)brush).Image;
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

        public Color GetColor(PatternInfo pattern, int index, int count)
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
                case FillType.ColorFade:
                    color = Color.FromArgb(
                        (int)(ColorFadeStart.R + (ColorFadeEnd.R - ColorFadeStart.R) * position),
                        (int)(ColorFadeStart.G + (ColorFadeEnd.G - ColorFadeStart.G) * position),
                        (int)(ColorFadeStart.B + (ColorFadeEnd.B - ColorFadeStart.B) * position));
                    break;
                case FillType.CustomPalette:
                    // The hue comes from the seed and the member name, so a member keeps its
                    // colour in every chart until the seed changes.
                    var key = (Salt ?? "") + (pattern != null && pattern.Name != null ? pattern.Name : index.ToString());
                    color = FromHue(new SuperFastHash().Hash(Encoding.Unicode.GetBytes(key)) % 360);
                    break;
                case FillType.BlackWhitePattern:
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
            float s = FullSaturation ? 1f : Math.Max(0f, Math.Min(1f, Saturation));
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
            if (suspendCount > 0)
                changedWhileSuspended = true;
            else
                OnChanged(propertyName);
        }

        private void OnChanged(string propertyName)
        {
            if (Change != null)
                Change();
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
