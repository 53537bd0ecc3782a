/*
 * Exposes the map state's center point to CbScript under the fixed name "CenterPoint", converting
 * it to and from text with the inherited ValueToString and ValueFromString helpers.
 */
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class is used to define the CbScript map center property
    /// </summary>
    internal class CbScriptMapCenterProperty : CbScriptMapStateProperty
    {
        public CbScriptMapCenterProperty() : base("CenterPoint") { }

        internal override string ReadProperty(TabBase tab)
        {
            return ValueToString(tab.MapConfiguration.MapState.CenterPoint);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            // The unboxing cast needs a boxed PointF back; any other result throws.
            tab.MapConfiguration.MapState.CenterPoint = (PointF)ValueFromString(value, typeof(PointF));
        }
    }
}
