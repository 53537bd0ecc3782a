/*
 * Turns cb script text into typed values and assigns them to a named property on a target object
 * through reflection. Both WriteProperty overloads go to WriteValue, which looks up propertyName
 * on the target's runtime type. Enum properties are resolved by getEnum; every other type goes
 * through ValueFromString, which picks a get* parser by the property's type. Each parser throws
 * CbScriptException on malformed input, and a type with no matching branch yields null, which
 * WriteValue also rejects.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Jallalin.ZalnoZa.Gui.CbScript
{
    partial class CbScriptProperty
    {
        /// <summary>
        /// Writes the specified value into the tab's chart configuration
        /// </summary>
        internal virtual void WriteProperty(string value, Tab tab)
        {
            // Writes into the tab's ChartConfiguration; the overload below lets callers target any
            // object that exposes a property with the same name.
            WriteValue(tab.ChartConfiguration, value);
        }

        internal virtual void WriteProperty(object writeTo, string value)
        {
            WriteValue(writeTo, value);
        }

        private int getEnum(PropertyInfo pi, string value)
        {
            int index = -1;
            // Member names are compared exactly and case-sensitively against the trimmed input, so
            // " Left " matches a member named Left but "left" throws.
            var names = Enum.GetValues(pi.PropertyType);
            for(int i=0; i<names.Length; ++i)
            {
                string an = names.GetValue(i).ToString();
                // if the names match
                if (an == value.Trim())
                {
                    index = i;
                    break;
                }
            }

            // if not
            if (index == -1) throw new CbScriptException("Value not found");
            // The underlying value of the matched member is returned; the boxed int is then assigned
            // to the enum property.
            return Convert.ToInt32(names.GetValue(index));
        }

        private bool getBool(string value)
        {
            bool _value = false;
            // Matching is case-insensitive but not trimmed, so "ON" gives true while " true"
            // throws.
            switch (value.ToLower())
            {
                case "true":
                case "on":
                    _value = true;
                    break;
                case "false":
                case "off":
                    _value = false;
                    break;
                default:
                    throw new CbScriptException("Value not recognized");
            }
            return _value;
        }
        private int getInt(string value)
        {
            int _value = 0;
            // Parsed with the current culture's rules, so "12" works and "1.5" fails.
            if (!int.TryParse(value, out _value)) throw new CbScriptException("Int could not be parsed!");
            return _value;
        }
        private Point getPoint(string value)
        {
            // Expects "x,y"; a space after the comma is accepted because int.TryParse allows
            // surrounding whitespace, so "10, 20" gives (10, 20).
            string[] commaDelimited = value.Split(',');
            if (commaDelimited.Length != 2) throw new CbScriptException("Point needs two values");
            int x = 0, y = 0;
            if (!int.TryParse(commaDelimited[0], out x)) throw new CbScriptException("Could not parse x value");
            if (!int.TryParse(commaDelimited[1], out y)) throw new CbScriptException("Could not parse y value");

            return new Point(x, y);
        }
        private PointF getPointF(string value)
        {
            // accept both comma and period as decimal separator
            value = value.Replace(", ", "|");
            value = value.Replace(",", ".");

            string[] commaDelimited = value.Split('|');
            if (commaDelimited.Length != 2) throw new CbScriptException("Point needs two values");
            float x = 0, y = 0;
            if (!float.TryParse(commaDelimited[0], NumberStyles.Any, CultureInfo.InvariantCulture, out x)) throw new CbScriptException("Could not parse x value");
            if (!float.TryParse(commaDelimited[1], NumberStyles.Any, CultureInfo.InvariantCulture, out y)) throw new CbScriptException("Could not parse y value");

            return new PointF(x, y);
        }
        private double getDouble(string value)
        {
            // accept both comma and period as decimal separator
            value = value.Replace(",", ".");

            double _value = 0;
            // Any comma becomes a period before parsing with the invariant culture, so "1,5"
            // parses as 1.5.
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _value)) throw new CbScriptException("Double could not be parsed!");
            return _value;
        }

        private float getFloat(string value)
        {
            // accept both comma and period as decimal separator
            value = value.Replace(",", ".");

            float _value = 0;
            if (!float.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _value)) throw new CbScriptException("Float could not be parsed!");
            return _value;
        }
        private Color getColor(string value)
        {
            string[] commaDelimited = value.Split(',');
            // Expects "R,G,B", the same form ValueToString writes for colors; alpha is always 255,
            // and a component outside 0 to 255 makes Color.FromArgb throw its own exception rather
            // than a CbScriptException.
            if (commaDelimited.Length != 3) throw new CbScriptException("Color needs three values");
            int r = 0, g = 0, b = 0;
            if (!int.TryParse(commaDelimited[0], out r)) throw new CbScriptException("Could not parse R value");
            if (!int.TryParse(commaDelimited[1], out g)) throw new CbScriptException("Could not parse G value");
            if (!int.TryParse(commaDelimited[2], out b)) throw new CbScriptException("Could not parse B value");

            return Color.FromArgb(r, g, b);
        }


        /// <summary>
        /// Does the actual job of setting the value of property in the fields/properties of writeTo. This method should be overriden
        /// when it's not enough with a simple property
        /// </summary>
        /// <param name="writeTo">The object which fields to modify</param>
        /// <param name="value">The value to write</param>
        protected virtual void WriteValue(object writeTo, string value)
        {
            // Deal with enums specially
            PropertyInfo pi = writeTo.GetType().GetProperty(propertyName);
            if (pi == null) throw new CbScriptException("Property not found");
            object _value = null;
            // Enums are handled here because ValueFromString has no enum branch and would return
            // null for them.
            if (pi.PropertyType.IsEnum)
            {
                _value = getEnum(pi, value);
            }
            else
            {
                _value = ValueFromString(value, pi.PropertyType);
            }

            // Null only comes from ValueFromString when the property type matches none of its
            // branches, since every parser throws on bad input instead.
            if (_value == null) throw new CbScriptException("Could not parse value");
            pi.SetValue(writeTo, _value);
        }

        protected object ValueFromString(string value, Type type)
        {            
            object _value = null;

            // The branches are tried in order and the first match picks the parser.
            if (type == typeof(PointF))
            {
                _value = getPointF(value);
            }
            else if (typeof(string).IsAssignableFrom(type))
            {
                // Strings are assigned unchanged, including any surrounding whitespace.
                _value = value;
            }
            else if (typeof(bool).IsAssignableFrom(type))
            {
                _value = getBool(value);
            }
            else if (typeof(int).IsAssignableFrom(type) || typeof(int?).IsAssignableFrom(type))
            {
                // Nullable int properties also go through getInt, so a script cannot set them to
                // null; text that does not parse throws.
                _value = getInt(value);
            }
            else if (typeof(Point).IsAssignableFrom(type))
            {
                _value = getPoint(value);
            }
            else if (typeof(double).IsAssignableFrom(type) || typeof(double?).IsAssignableFrom(type))
            {
                _value = getDouble(value);
            }
            else if (typeof(float).IsAssignableFrom(type) || typeof(float?).IsAssignableFrom(type))
            {
                _value = getFloat(value);
            }
            else if (typeof(Color).IsAssignableFrom(type))
            {
                _value = getColor(value);
            }
            return _value;
        }
    }
}
