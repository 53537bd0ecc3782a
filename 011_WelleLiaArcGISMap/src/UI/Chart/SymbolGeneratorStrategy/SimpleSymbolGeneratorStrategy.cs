/*
 * Chooses a symbol creator from the configured chart type and uses it to turn each MapDataPoint
 * into a PictureMarkerSymbol. Pie and Bar use chart creators whose style selectors receive the
 * chart configuration. Flat uses the picture creator with the configured symbol Uri.
 * GenerateSymbol runs the creator's three steps in order.
 */
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.UI.Chart.Interfaces;
using System;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.Map;

namespace WelleLia.ArcGISMap.UI.Chart.SymbolGeneratorStrategy
{
    public class SimpleSymbolGeneratorStrategy : ISymbolGeneratorStrategy
    {
        protected IMapSymbolCreator SymbolCreator { get; }

        protected MapConfiguration Configuration { get; }

        public SimpleSymbolGeneratorStrategy(MapConfiguration configuration)
        {
            Configuration = configuration;
            // Any error while choosing the creator is shown to the user instead of being thrown,
            // and the null check below decides whether construction fails.
            try
            {
                // Create SymbolCreator.
                if (configuration.MapChartConfig.ChartType == EMapPointChartType.Pie)
                {
                    SymbolCreator = SimpleIoc.Default.GetInstance<PieChartCreator>();
                    SymbolCreator.StyleSelector.Configuration = configuration.MapChartConfig;
                }
                else if (configuration.MapChartConfig.ChartType == EMapPointChartType.Bar)
                {
                    SymbolCreator = SimpleIoc.Default.GetInstance<BarChartCreator>();
                    SymbolCreator.StyleSelector.Configuration = configuration.MapChartConfig;
                }
                else if (configuration.MapChartConfig.ChartType == EMapPointChartType.Flat)
                {
                    // Setting ImageUri empties the picture creator's cache whenever the Uri
                    // differs from the current one.
                    SymbolCreator = SimpleIoc.Default.GetInstance<PictureSymbolCreator>();
                    ((PictureSymbolCreator)SymbolCreator).ImageUri =
                        new Uri(configuration.MapChartConfig.SymbolUri, UriKind.RelativeOrAbsolute);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                
            }

            // This check catches chart types without a branch and failures that happened before a
            // creator was assigned; a failure after assignment still leaves a usable creator.
            if (SymbolCreator == null)
            {
                throw new NotSupportedException("Cannot display cube data without SymbolCreator.");
            }
        }

        public virtual Esri.ArcGISRuntime.Symbology.PictureMarkerSymbol GenerateSymbol(MapDataPoint dataPoint, double max = 0)
        {
            // Layout must run before export, so these three steps keep this order; the picture
            // creator's render step does nothing.
            var chartElement = SymbolCreator.CreateMapSymbol(dataPoint, max);
            SymbolCreator.RenderMapSymbol(chartElement);

            return SymbolCreator.GeneratePictureSymbol(chartElement);
        }
    }
}
