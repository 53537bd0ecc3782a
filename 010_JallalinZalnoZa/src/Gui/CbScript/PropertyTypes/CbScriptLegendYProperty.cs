/*
 * Deprecated CbScript property that replaces only the Y coordinate of a Point-typed legend member
 * and keeps its X. The constructor flags it as deprecated, and reading uses the inherited legend
 * read.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Drawing;
using System.Reflection;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Deprecated
    /// </summary>
    class CbScriptLegendYProperty : CbScriptLegendProperty
    {

        public CbScriptLegendYProperty(string pname) : base(pname)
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
            int value_newy = 0;
            // Text that is not an integer, such as "3.5", throws instead of leaving the location
            // as it was.
            if (!Int32.TryParse(value, out value_newy))
            {
                throw new CbScriptException("Parse failed");
            }
            // The unboxed Point is a copy, so Y is changed locally and SetValue stores the whole
            // point again; (10,20) with "35" gives (10,35).
            var an_loc = (Point)pinfo.GetValue(writeTo, null);
            an_loc.Y = value_newy;
            pinfo.SetValue(writeTo, an_loc, null);
        }
    }
}
