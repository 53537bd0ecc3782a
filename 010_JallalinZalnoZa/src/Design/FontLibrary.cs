using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace Jallalin.ZalnoZa.Design
{
    /// <summary>
    /// The font families the font pickers offer: the fonts installed on the machine, listed once
    /// on first use.
    /// </summary>
    internal static class FontLibrary
    {
        private static List<FontFamily> fonts;

        public static bool Loaded
        {
            get { return Fonts.Count > 0; }
        }

        public static List<FontFamily> Fonts
        {
            get
            {
                if (fonts == null)
                {
                    using (var installed = new InstalledFontCollection())
                        fonts = new List<FontFamily>(installed.Families);
                }
                return fonts;
            }
        }
    }
}
