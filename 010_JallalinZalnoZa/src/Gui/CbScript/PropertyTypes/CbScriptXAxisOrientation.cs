using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class implements the orientation of the X axis labels in the CbScript (always the X axis)
    /// </summary>
    class CbScriptXAxisOrientation : CbScriptProperty
    {
        public CbScriptXAxisOrientation(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        internal override string ReadProperty(TabBase tab)
        {
            // Always the X axis, unlike the frequency property; null while the label orientation
            // is not fixed.
            if (tab.ChartConfiguration.XAxis.UseFixedLabelOrientation)
            {
                return ReadValue(tab.ChartConfiguration.XAxis);
            }
            return null;
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.XAxis, value);
            // Set after WriteValue, so a write that throws leaves the flag as it was.
            tab.ChartConfiguration.XAxis.UseFixedLabelOrientation = true;
        }
    }
}
