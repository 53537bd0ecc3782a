/*
 * Maps CbScript palette names to and from a chart ColorPalette's fill type and mono color. A write
 * switches on the name and sets FillType, plus MonoColor for the three fade colors. A read
 * reverses that mapping, giving null when the current fill type's text equals the default found
 * for the named member, unless bypassDefault is set. Both value helpers are overridden to work on
 * the palette object instead of a single member.
 */
using Jallalin.ZalnoZa.DataView.Helpers;
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Linq;
using System.Reflection;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{

    /// <summary>
    /// This class defines interface for changing chart palette properties through CbScript
    /// </summary>
    class CbScriptPaletteTypeProperty : CbScriptPaletteProperty
    {
        public CbScriptPaletteTypeProperty(string pname) : base(pname)
        {
        }

        /// <summary>
        /// Passes the palette object itself, so the overridden WriteValue below gets the
        /// ColorPalette it casts to.
        /// </summary>
        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.Palette, value);
        }

        /// <summary>
        /// writeTo must be a ColorPalette or the cast throws. Names match exactly and
        /// case-sensitively, so an unknown name such as "blue" or "Red" leaves the palette
        /// untouched without error.
        /// </summary>
        protected override void WriteValue(object writeTo, string value)
        {
            ColorPalette pallete = (ColorPalette)writeTo;
            switch (value)
            {
                case "Blue":
                    pallete.FillType = FillType.ColorFade;
                    pallete.MonoColor = MonoColor.Blue;
                    break;
                case "Green":
                    pallete.FillType = FillType.ColorFade;
                    pallete.MonoColor = MonoColor.Green;
                    break;
                case "Orange":
                    pallete.FillType = FillType.ColorFade;
                    pallete.MonoColor = MonoColor.Orange;
                    break;
                case "Default":
                    // The non-fade names change only FillType and leave MonoColor as it was.
                    pallete.FillType = FillType.Pattern;
                    break;
                case "Full":
                    pallete.FillType = FillType.ColorSpread;
                    break;
                case "Custom":
                    pallete.FillType = FillType.CustomPalette;
                    break;
            }
        }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.ChartConfiguration.Palette);
        }

        /// <summary>
        /// Overridden to enable conversion from the ColorPallete type
        /// </summary>
        /// <param name="readFrom">Object to read from</param>
        /// <param name="bypassDefault">If true, will return the result evet if the default is get</param>
        /// <returns></returns>
        protected override string ReadValue(object readFrom, bool bypassDefault = false)
        {
            // A default whose text equals the current fill type's name, for example "Pattern"
            // against FillType.Pattern, makes the read return null unless bypassDefault is true.
            PropertyInfo pinfo = readFrom.GetType().GetProperty(propertyName);
            object defaultValue = getDefaultValue(pinfo);
            var pallete = (ColorPalette)readFrom;
            if (!bypassDefault && defaultValue != null)
            {
                if (defaultValue.ToString() == pallete.FillType.ToString())
                {
                    return null;
                }
            }
            string ret = "";
            switch (pallete.FillType)
            {
                case FillType.ColorFade:
                    // A ColorFade palette whose MonoColor is not Blue, Green or Orange falls
                    // through and gives the empty string, not null, as does any fill type the
                    // switch does not list.
                    switch (pallete.MonoColor)
                    {
                        case MonoColor.Blue:
                            ret = "Blue";
                            break;
                        case MonoColor.Green:
                            ret = "Green";
                            break;
                        case MonoColor.Orange:
                            ret = "Orange";
                            break;
                    }
                    break;
                case FillType.ColorSpread:
                    ret = "Full";
                    break;
                case FillType.CustomPalette:
                    ret = "Custom";
                    break;
                case FillType.Pattern:
                    ret = "Default";
                    break;
            }
            return ret;
        }
    }
}
