/*
 * Base for map-context CbScript properties bound to a named member of the tab's map state. The
 * basemap, center, scale and layers subclasses replace both methods with their own access.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines a CbScript property interfacing the map state object
    /// </summary>
    class CbScriptMapStateProperty : CbScriptProperty
    {
        public CbScriptMapStateProperty(string pname) : base(pname, CbScriptPropertyContext.Map)
        { }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.MapConfiguration.MapState);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.MapConfiguration.MapState, value);
        }
    }
}
