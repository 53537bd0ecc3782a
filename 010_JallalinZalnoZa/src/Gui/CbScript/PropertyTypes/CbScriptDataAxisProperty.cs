using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using Jallalin.ZalnoZa.DataView.ChartEssentials;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class implements the CbScript chart Data axis property
    /// </summary>
    class CbScriptDataAxisProperty : CbScriptProperty
    {

        public CbScriptDataAxisProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        /// <summary>
        /// Same axis choice as the DataAxis min, max and unit properties, but no UseFixed flag is
        /// checked or set.
        /// </summary>
        internal override void WriteProperty(string value, Tab tab)
        {
            Axis ax;
            // If x is the catgory or pie, it selects the X
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            WriteValue(ax, value);
        }

        /// <summary>
        /// Reads from the same axis the write chose, so a value read back lands on that axis again.
        /// </summary>
        internal override string ReadProperty(TabBase tab)
        {
            Axis ax;
            // If x is the catgory or pie, it selects the X
            if (tab.ChartConfiguration.XAxis.Type == AxisType.Category || tab.ChartConfiguration.XAxis.Type == AxisType.Pie)
            {
                ax = tab.ChartConfiguration.XAxis;
            }
            else
            {
                ax = tab.ChartConfiguration.YAxis;
            }
            return ReadValue(ax);
        }
    }
}
