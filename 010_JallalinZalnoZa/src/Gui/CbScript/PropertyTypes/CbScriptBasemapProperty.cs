/*
 * Exposes the map state's basemap ID to CbScript under the fixed property name "BasemapId", read
 * back as the ID's integer text.
 */
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// This class defines the functionality of the CbScript "Basemap" property
    /// </summary>
    internal class CbScriptBasemapProperty : CbScriptMapStateProperty
    {
        public CbScriptBasemapProperty() : base("BasemapId") { }
        internal override string ReadProperty(TabBase tab)
        {
            return tab.MapConfiguration.MapState.BasemapId.ToString();
        }

        internal override void WriteProperty(string value, Tab tab)
        {
            // Text that does not parse as an int, such as "2.5" or "", is ignored without error
            // and leaves the current basemap unchanged.
            if (int.TryParse(value, out int basemapId))
            {
                tab.MapConfiguration.MapState.BasemapId = basemapId;
            }
        }
    }
}
