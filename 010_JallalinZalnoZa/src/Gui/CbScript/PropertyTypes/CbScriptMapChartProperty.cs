/*
 * Binds a map-context CbScript property name to a member of the tab's map chart configuration.
 * Reading and writing both go through the inherited ReadValue and WriteValue helpers on that
 * object.
 */
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines a class for CbScript GIS map chart critical configuration properties
    /// </summary>
    internal class CbScriptMapChartProperty : CbScriptProperty
    {
        public CbScriptMapChartProperty(string pname) : base(pname, CbScriptPropertyContext.Map)
        { }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.MapConfiguration.MapChartConfig);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.MapConfiguration.MapChartConfig, value);
        }
    }
}
