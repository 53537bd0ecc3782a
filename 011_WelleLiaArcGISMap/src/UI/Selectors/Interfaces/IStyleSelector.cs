/*
 * Exposes a settable map chart configuration for style selectors.
 */
using WelleLia.CubeBrowser.Data.Configuration.Map;

namespace WelleLia.ArcGISMap.UI.Selectors.Interfaces
{
    public interface IStyleSelector
    {
        MapChartConfiguration Configuration { get; set; }
    }
}
