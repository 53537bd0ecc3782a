/*
 * Deprecated CbScript property that replaces only the X coordinate of a Point-typed legend member
 * and keeps its Y. The constructor flags it as deprecated, and reading uses the inherited legend
 * read.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Drawing;
using System.Reflection;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This is deprecated
    /// </summary>
    class CbScriptLegendXProperty : CbScriptLegendProperty
    {

        public CbScriptLegendXProperty(string pname) : base(pname)
        {
            isDeprecated = true;
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.ChartConfiguration.Legend, value); 
        }

        protected override void WriteValue(object writeTo, string value)
        {
            PropertyInfo pinfo = writeTo.GetType().GetProperty(propertyName);
            if (pinfo == null)
            {
                throw new CbScriptException("Property not found");
            }
            int value_newx = 0;
            // Text that is not an integer, such as "3.5", throws instead of leaving the location
            // as it was.
            if (!Int32.TryParse(value, out value_newx))
            {
                throw new CbScriptException("Parse failed");
            }
            // Point is a struct, so the unboxed value is a copy; changing X alone has no effect
            // until SetValue writes the whole point back. For example, (10,20) with "35" becomes
            // (35,20).
            var an_loc = (Point)pinfo.GetValue(writeTo, null);
            an_loc.X = value_newx;
            pinfo.SetValue(writeTo, an_loc, null);
        }
    }
}
