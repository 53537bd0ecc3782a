/*
 * Exposes the map state's scale to CbScript under the fixed name "Scale", as float text.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    internal class CbScriptMapScaleProperty : CbScriptMapStateProperty
    {
        public CbScriptMapScaleProperty() : base("Scale") { }
        internal override string ReadProperty(TabBase tab)
        {
            return ValueToString(tab.MapConfiguration.MapState.Scale);
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            // Unboxing to float needs ValueFromString to return a boxed float; any other type,
            // even a double, throws.
            tab.MapConfiguration.MapState.Scale = (float)ValueFromString(value, typeof(float));
        }
    }
}
