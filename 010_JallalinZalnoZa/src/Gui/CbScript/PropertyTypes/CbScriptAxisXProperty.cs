using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines the CbScript property for the X axis of a chart
    /// </summary>
    class CbScriptAxisXProperty : CbScriptProperty
    {
        /// <summary>
        /// Always the X axis, whatever its type; CbScriptDataAxisProperty and
        /// CbScriptListAxisProperty choose the axis by type instead.
        /// </summary>
        public CbScriptAxisXProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        { }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.XAxis, value);
        }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.ChartConfiguration.XAxis);
        }
    }
}
