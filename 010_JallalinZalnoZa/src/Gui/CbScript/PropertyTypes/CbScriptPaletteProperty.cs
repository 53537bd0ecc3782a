/*
 * Binds a chart-context CbScript property name to a member of the tab's chart palette, reading and
 * writing through the inherited helpers; the palette type property derives from it.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines a CbScript property interfacnig chart palette cirtical configuraion properties
    /// </summary>
    class CbScriptPaletteProperty : CbScriptProperty
    {

        public CbScriptPaletteProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.Palette, value);
        }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.ChartConfiguration.Palette);
        }
    }
}
