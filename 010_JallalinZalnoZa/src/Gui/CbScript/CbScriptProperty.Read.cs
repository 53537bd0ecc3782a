using Jallalin.ZalnoZa.Gui.TabElements;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    partial class CbScriptProperty
    {
        /// <summary>
        /// Reads the common chart configuration from a tab
        /// </summary>
        internal virtual string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.ChartConfiguration, false);
        }

        /// <summary>
        /// Extracts the default value from the property settings
        /// </summary>
        protected object getDefaultValue(PropertyInfo pi)
        {
            // When several DefaultValue attributes are present, the last one wins.
            object[] attrs = pi.GetCustomAttributes(false);
            object defaultValue = null;
            foreach (var attr in attrs)
            {
                if (attr is System.ComponentModel.DefaultValueAttribute)
                {
                    defaultValue = (((System.ComponentModel.DefaultValueAttribute)attr).Value);
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Converts the object to chart configuration readable string
        /// </summary>
        protected string ValueToString(object value)
        {
            string sep = ", ";

            // make sure that a parser supporting "," will not be confused when parsing a comma delimited
            if (CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ",")
            {
                // When the culture uses a decimal comma, "|" separates the values so "1,5|2" stays
                // unambiguous; getPointF accepts both this and ", ".
                sep = "|";
            }

            if (value is PointF)
            {
                PointF point = (PointF)value;
                return point.X.ToString(CultureInfo.CurrentCulture) + sep + point.Y.ToString(CultureInfo.CurrentCulture);
            }
            else if (value is Point)
            {
                Point point = (Point)value;
                return point.X.ToString(CultureInfo.CurrentCulture) + ", " + point.Y.ToString(CultureInfo.CurrentCulture);
            }
            else if (value is Color)
            {
                Color color = (Color)value;
                // Colours are always written as R,G,B with no alpha, matching getColor.
                return color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString();
            }
            else if (value is double)
            {
                return ((double)value).ToString(CultureInfo.CurrentCulture);
            }
            else if (value is float)
            {
                return ((float)value).ToString(CultureInfo.CurrentCulture);
            }
            // A null property value yields null, which the caller reports as a script error.
            return value == null ? null : value.ToString();
        }

        protected virtual string ReadValue(object readFrom, bool bypassDefault = false)
        {
            PropertyInfo pi = readFrom.GetType().GetProperty(propertyName);
            if (pi == null) throw new CbScriptException("Property not found");

            // find the default value setting
            object defaultValue = getDefaultValue(pi);

            // get the actual value
            object value = pi.GetValue(readFrom);

            // convert it to a string
            string valueAsString = ValueToString(value);

            if (valueAsString == null) throw new CbScriptException("Could not get value");
            if (!bypassDefault)
            {
                // Check if the property has a default value. If it has, only return values that differ from the default.
                if (defaultValue != null && defaultValue.ToString() == valueAsString)
                {
                    // Null means the value equals its default and can be left out of a script.
                    return null;
                }
            }

            return valueAsString;
        }


    }
}
