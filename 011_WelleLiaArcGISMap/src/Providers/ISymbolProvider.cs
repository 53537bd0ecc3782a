using Esri.ArcGISRuntime.Symbology;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.Providers
{
    /// <summary>
    /// Turns a symbology configuration into a map symbol.
    /// </summary>
    public interface ISymbolProvider
    {
        /// <summary>
        ///     Generates Symbol for a layer based on SymbologyConfiguration
        /// </summary>
        /// <param name="configuration"></param>
        /// <returns></returns>
        Symbol GetSymbol(SymbologyConfiguration configuration);
    }
}
