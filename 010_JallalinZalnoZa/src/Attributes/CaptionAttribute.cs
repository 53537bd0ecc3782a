/*
 * Gives any code element a caption with a full Text and a Short form; Get reads it back from an
 * enum value, returning the first CaptionAttribute on the member that the value's ToString names,
 * or null when there is none or the lookup throws.
 */
using System;

namespace Jallalin.ZalnoZa.Attributes
{
    [AttributeUsage(AttributeTargets.All)]
    public class CaptionAttribute : Attribute
    {
        public string Text { get; set; }
        public string Short { get; set; }
        public CaptionAttribute(string text, string shortText)
        {
            this.Text = text;
            this.Short = shortText;
        }

        public static CaptionAttribute Get(Enum value)
        {
            // A null value throws here, outside the try, while an undefined numeric value names no
            // member and yields null.
            Type enumType = value.GetType();
            CaptionAttribute ret = null;
            try
            {
                System.Reflection.MemberInfo[] memInfo = enumType.GetMember(value.ToString());
                if (memInfo.Length > 0)
                {
                    object[] attrs = memInfo[0].GetCustomAttributes(typeof(CaptionAttribute), false);
                    if (attrs.Length > 0)
                    {
                        ret = attrs[0] as CaptionAttribute;
                    }
                }
            }
            catch
            {
            }
            return ret;
        }
    }
}
