/*
 * Exposes a tab's map colour to scripts under the name MapColor, reading and writing it directly
 * as the enum's integer value. It overrides both base methods, so the map display object is not
 * used here.
 */
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.DataView.MapEssentials;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    internal class CbScriptMapColorProperty : CbScriptMapDisplayProperty
    {
        public CbScriptMapColorProperty() 
            : base("MapColor")
        { }

        internal override string ReadProperty(TabBase tab)
        {
            var colorNr = (int)tab.MapConfiguration.MapColor;
            // An enum value of 0 reads as null rather than "0"; for example, a colour value of 3
            // reads as "3".
            return colorNr == 0 ? null : colorNr.ToString();
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            // The text is converted to int by ValueFromString and then cast, and the cast accepts
            // any integer, even one with no named MapColor member.
            var colorNr = (int)ValueFromString(value, typeof(int));
            tab.MapConfiguration.MapColor = (MapColor) colorNr;
        }
    }
}
