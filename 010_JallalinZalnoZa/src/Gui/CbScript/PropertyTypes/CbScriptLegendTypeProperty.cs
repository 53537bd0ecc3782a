/*
 * Handles the legend type property: a write both stores the value on the legend and turns legend
 * drawing on or off, and a read gives null while the legend is hidden.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class implements the CbScript chart legend type enum property
    /// </summary>
    class CbScriptLegendTypeProperty : CbScriptLegendProperty
    {

        public CbScriptLegendTypeProperty(string pname) : base(pname)
        {
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.Legend, value);            
            // The match is exact and case-sensitive, so "Off" or "FALSE" turns the legend on; the
            // value is stored on the legend even when it hides it.
            if (value == "off" || value == "false")
            {
                tab.ChartConfiguration.DrawLegend = false;
            }
            else
            {
                tab.ChartConfiguration.DrawLegend = true;
            }
        }

        internal override string ReadProperty(TabBase tab)
        {
            if (tab.ChartConfiguration.DrawLegend)
            {
                return ReadValue(tab.ChartConfiguration.Legend, true);
            }
            return null;
        }
    }
}
