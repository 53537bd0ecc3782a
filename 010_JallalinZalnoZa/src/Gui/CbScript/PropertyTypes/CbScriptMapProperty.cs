using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines an CbScript map property interface for map properties critical to config serialization
    /// </summary>
    class CbScriptMapProperty : CbScriptProperty
    {
        /// <summary>
        /// The name selects a member of MapConfiguration itself, not of its MapState or
        /// MapChartConfig.
        /// </summary>
        public CbScriptMapProperty(string pname) : base(pname, CbScriptPropertyContext.Map)
        { }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.MapConfiguration);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.MapConfiguration, value);
        }
    }
}
