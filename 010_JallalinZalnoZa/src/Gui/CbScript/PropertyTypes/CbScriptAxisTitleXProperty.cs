using Jallalin.ZalnoZa.Gui.TabElements;
using System;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This is an implemnetation of the axis title cbscript property
    /// Allows easy setting and getting the axis title and state (displayed/off)
    /// </summary>
    class CbScriptAxisTitleXProperty : CbScriptProperty
    {
        /// <summary>
        /// Sets the property name, context.
        /// </summary>
        /// <param name="pname">Property name</param>
        public CbScriptAxisTitleXProperty(string pname) : base(pname, CbScriptPropertyContext.Chart)
        {
        }

        /// <summary>
        /// Sets or clears the axis title
        /// </summary>
        /// <param name="value">Anything but "off" or "false" results in displayed title</param>
        /// <param name="tab">Tab to be manipulated</param>
        internal override void WriteProperty(string value, Tab tab)
        {
            // ToLower makes "False" and "OFF" hide the title too; the whole value is compared, so
            // "off " with a space is written as title text.
            var valLower = value.ToLower();
            if (valLower.Equals("false") || valLower.Equals("off"))
            {
                // Only the visibility flag changes; the stored title text is kept for a later
                // write.
                tab.ChartConfiguration.XAxis.DrawAxisTitle = false;
            }
            else
            {
                WriteValue(tab.ChartConfiguration.XAxis, value);
                tab.ChartConfiguration.XAxis.DrawAxisTitle = true;
            }
        }

        /// <summary>
        /// Reads the axis title
        /// </summary>
        /// <param name="tab">TabBase, current tab from which the result is read</param>
        /// <returns>Current value of the axis title</returns>
        internal override string ReadProperty(TabBase tab)
        {
            // Returns the title whether or not it is currently shown.
            return ReadValue(tab.ChartConfiguration.XAxis);
        }
    }
}
