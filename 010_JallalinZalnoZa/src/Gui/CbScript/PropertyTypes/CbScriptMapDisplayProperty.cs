/*
 * Base for script properties in the Map context, which passes the tab's map display object to the
 * inherited ReadValue and WriteValue helpers under the given property name.
 */
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    internal class CbScriptMapDisplayProperty : CbScriptProperty
    {
        public CbScriptMapDisplayProperty(string pname)
            : base(pname, CbScriptPropertyContext.Map)
        { }

        internal override string ReadProperty(TabBase tab)
        {
            // The false flag is forwarded unchanged to ReadValue.
            return ReadValue(tab.MapConfiguration.MapDisplay, false);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.MapConfiguration.MapDisplay, value);
        }
    }
}
