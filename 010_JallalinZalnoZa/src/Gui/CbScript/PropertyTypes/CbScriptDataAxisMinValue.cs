using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class defines the interface to the chart data axis minimal value 
    /// </summary>
    class CbScriptDataAxisMinValue : CbScriptProperty
    {

        public CbScriptDataAxisMinValue(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        internal override string ReadProperty(TabBase tab)
        {
            // When X is Category or Pie, X is taken as the data axis; for any other X type, Y is.
            Axis ax;
            // This will check if x is category, or is it a pie, and will select the data axis
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            // Null means the minimum is not fixed, whatever value the axis holds.
            if (ax.UseFixedMinValue)
            {
                return ReadValue(ax);
            }
            return null;
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            Axis ax;
            // This will check if x is category, or is it a pie, and will select the data axis
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            WriteValue(ax, value);
            // Set after WriteValue, so a write that throws leaves the flag as it was.
            ax.UseFixedMinValue = true;
        }
    }
}
