using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines the CbScript property for the Y axis of a chart
    /// </summary>
    class CbScriptAxisYProperty : CbScriptProperty
    {
        /// <summary>
        /// Always the Y axis, whatever its type; CbScriptDataAxisProperty and
        /// CbScriptListAxisProperty choose the axis by type instead.
        /// </summary>
        public CbScriptAxisYProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        { }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.YAxis, value);
        }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.ChartConfiguration.YAxis);
        }
    }
}
