/*
 * Maps a chart size type to a legend builder class, creates a fresh instance by reflection and
 * injects the configuration into it. Any failure, such as a null configuration or an unmapped size
 * type, returns null instead of throwing, so callers must handle null.
 */
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.CubeBrowser.Data.Configuration.Map;
using System;
using System.Collections.Generic;

namespace WelleLia.ArcGISMap.Controllers
{
    internal class LegendBuildersFactory
    {
        /// <summary>
        /// Only these three size types have builders; any other value fails the lookup.
        /// </summary>
        private static readonly Dictionary<EMapChartSizeType, Type> _mapping = new Dictionary<EMapChartSizeType, Type>
        {
            { EMapChartSizeType.Default, typeof(LegendBuilder)},
            { EMapChartSizeType.Custom, typeof(AreaScaledLegendBuilder)},
            { EMapChartSizeType.DiameterScaled, typeof(RaduisScaledLegendBuilder)},
        };

        public static ILayerLegendBuilder GetLegendBuilder(MapChartConfiguration mapChartConfiguration)
        {
            try
            {
                var legendBuilder = (ILayerLegendBuilder)Activator.CreateInstance(_mapping[mapChartConfiguration.SizeType]);
                legendBuilder.MapChartConfiguration = mapChartConfiguration;
                return legendBuilder;
            }
            catch
            {
                return null;
            }
        }
    }
}
