using System;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines the interface to the axis which is not the category one of the chart
    /// </summary>
    class CbScriptListAxisProperty : CbScriptProperty
    {
        public CbScriptListAxisProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        { }

        /// <summary>
        /// Picks the axis opposite to CbScriptDataAxisProperty: Y when X is Category or Pie,
        /// otherwise X.
        /// </summary>
        internal override void WriteProperty(string value, Tab tab)
        {
            Axis ax;
            // This checks if X is the category, or pie, and selects the Y
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            WriteValue(ax, value);
        }

        /// <summary>
        /// The read uses the same choice as the write, so both always address one axis.
        /// </summary>
        internal override string ReadProperty(TabBase tab)
        {
            Axis ax;
            // This checks if X is the category, or pie, and selects the Y
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            return ReadValue(ax);
        }
    }
}
