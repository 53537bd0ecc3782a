using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.Gui.CbScript.PropertyTypes
{
    /// <summary>
    /// Defines an interface for getting and setting the color palette on GIS maps in CbScript
    /// </summary>
    class CbScriptMapPaletteProperty : CbScriptProperty
    {
        /// <summary>
        /// Targets MapConfiguration.MapChartConfig.ChartPalette, not ChartConfiguration.Palette as
        /// CbScriptPaletteProperty does.
        /// </summary>
        public CbScriptMapPaletteProperty(string pname) : base(pname, CbScriptPropertyContext.Map)
        { }

        internal override void WriteProperty(string value, Tab tab)
        {
            WriteValue(tab.MapConfiguration.MapChartConfig.ChartPalette, value);
        }

        internal override string ReadProperty(TabBase tab)
        {
            return ReadValue(tab.MapConfiguration.MapChartConfig.ChartPalette);
        }
    }
}
