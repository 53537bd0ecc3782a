using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class defines the CbScript chart x axis frequency member
    /// </summary>
    class CbScriptXAxisFrequency : CbScriptProperty
    {
        public CbScriptXAxisFrequency(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        internal override string ReadProperty(TabBase tab)
        {
            // When X is Category or Pie the frequency is on Y, otherwise on X; this matches
            // CbScriptListAxisProperty, not the DataAxis properties.
            Axis ax;
            // This cbscript context works in a way that in a case when the called X content is the category, the frequency and the values are read
            // from the data axis, in any other case the frequency and the values are read from the X axis
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            // Null when the major unit on the chosen axis is not fixed.
            if (ax.UseFixedMajorUnit)
            {
                return ReadValue(ax);
            }
            return null;
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            Axis ax;
            // This cbscript context works in a way that in a case when the called X content is the category, the frequency and the values are read
            // from the data axis, in any other case the frequency and the values are read from the X axis
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            WriteValue(ax, value);
            // Same UseFixedMajorUnit flag as CbScriptDataAxisMajorUnit, but on the opposite axis
            // for a given X type; set after the write so a throwing write leaves it unchanged.
            ax.UseFixedMajorUnit = true;
        }
    }
}
