using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This is and implementation of the chart title property for CbScript
    /// Enables getting and setting overal chart title using way simpler cbscript code
    /// </summary>
    class CbScriptChartTitleProperty : CbScriptProperty
    {
        
        /// <summary>
        /// Reading uses the base implementation unchanged.
        /// </summary>
        public CbScriptChartTitleProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        /// <summary>
        /// Writes the value, invokes the parent one, and also sets the visibility of the chart title
        /// </summary>
        /// <param name="value">New value</param>
        /// <param name="tab">Tab containinng the chart</param>
        internal override void WriteProperty(string value, Tab tab)
        {
            // Any value written, including an empty one, turns the title on; this property never
            // turns it off.
            base.WriteProperty(value, tab);
            tab.ChartConfiguration.DrawTitle = true;
        }
    }
}
