/*
 * Base for the objects that turn a MapDataPoint into an ArcGIS PictureMarkerSymbol. The three
 * virtual steps run in order: CreateMapSymbol builds a WPF element, RenderMapSymbol forces it
 * through layout, and GeneratePictureSymbol exports it to PNG and wraps the image as a symbol.
 * Subclasses override each step as needed.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using Esri.ArcGISRuntime.Symbology;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.UI.Chart.Interfaces;
using System.Windows.Media.Imaging;
using WelleLia.ArcGISMap.UI.Selectors;
using GalaSoft.MvvmLight.Ioc;
using Telerik.Windows.Media.Imaging;

namespace WelleLia.ArcGISMap.UI.Chart
{
    public abstract class MapSymbolCreator : IMapSymbolCreator
    {
        protected MapSymbolCreator()
        {

        }

        protected MapSymbolCreator(StyleSelector styleSelector)
        {
            StyleSelector = styleSelector;
        }

        /// <summary>
        /// Pie and bar creators override this getter, so the value stored by the constructor is
        /// returned only where a subclass does not override it.
        /// </summary>
        public virtual StyleSelector StyleSelector { get; }

        public virtual FrameworkElement CreateMapSymbol(MapDataPoint dataPoint, double max = 0)
        {
            // The base creates nothing, so a subclass must override this before the later steps
            // get an element.
            return null;
        }

        public virtual void RenderMapSymbol(FrameworkElement chartElement)
        {
            try
            {
                var drawingVisual = new DrawingVisual();
                using (var drawingContext = drawingVisual.RenderOpen())
                {
                    // Measures with the element's current RenderSize; PieChartCreator sets that
                    // size explicitly, while a freshly built bar chart still has its default size.
                    chartElement.Measure(chartElement.RenderSize);
                    var visualBrush = new VisualBrush(chartElement);

                    if (visualBrush.CanFreeze)
                        visualBrush.Freeze();

                    //https://www.drware.com/how-to-ensure-wpf-chart-control-is-rendered/
                    chartElement.UpdateLayout();
                }
            }
            catch (System.Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Exports the element as PNG into memory and rewinds the stream so the symbol reads from
        /// the start. The call blocks on CreateAsync, and the stream is disposed only after the
        /// symbol exists.
        /// </summary>
        public virtual PictureMarkerSymbol GeneratePictureSymbol(FrameworkElement chartElement)
        {
            using (var stream = new MemoryStream())
            {
                chartElement.ExportToImage(stream, new PngBitmapEncoder());
                stream.Position = 0;
                return PictureMarkerSymbol.CreateAsync(stream).Result;
            }
        }
    }
}
