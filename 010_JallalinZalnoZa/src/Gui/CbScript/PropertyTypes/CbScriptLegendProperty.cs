/*
 * Binds a chart-context CbScript property name to a member of the tab's chart legend, writing
 * through WriteValue and reading through ReadValue; the legend type and X/Y properties derive from
 * it.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    class CbScriptLegendProperty : CbScriptProperty
    {

        public CbScriptLegendProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.Legend, value);
        }

        internal override string ReadProperty(TabBase tab)
        {
            // While the legend is not drawn, reading gives null whatever value is stored.
            if (tab.ChartConfiguration.DrawLegend)
            {                
                return ReadValue(tab.ChartConfiguration.Legend);
            }
            return null;
        }
    }
}
