/*
 * Builds a square Telerik pie chart for one map point. It has one slice per DataSeries item, sized
 * by Value, styled by PieStyleSelector and drawn without labels. The base class lays out the chart
 * and exports it as a symbol.
 */
using WelleLia.ArcGISMap.Models;
using System;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using WelleLia.ArcGISMap.UI.Selectors;

namespace WelleLia.ArcGISMap.UI.Chart
{
    public class PieChartCreator : MapSymbolCreator
    {
        [PreferredConstructor]
        public PieChartCreator()
        {
        }

        public PieChartCreator(StyleSelector styleSelector) : base(styleSelector)
        {
        }

        /// <summary>
        /// Resolved from SimpleIoc on every read; SimpleSymbolGeneratorStrategy sets Configuration
        /// on the instance returned here.
        /// </summary>
        public override StyleSelector StyleSelector => SimpleIoc.Default.GetInstance<PieStyleSelector>();

        public override FrameworkElement CreateMapSymbol(MapDataPoint dataPoint, double max = 0)
        {
            try
            {
                // Widths below 4.5 are raised to 4.5, e.g. 3 becomes 4.5 and 10 stays 10; a null
                // width fails the comparison and becomes 0.
                double size = dataPoint.PointWidth < 4.5 ? 4.5 : dataPoint.PointWidth ?? 0;

                // RenderSize is set so that Measure in RenderMapSymbol sizes the chart at its
                // final size.
                var pieChart = new RadPieChart
                {
                    Width = size,
                    Height = size,
                    MinWidth = size,
                    MinHeight = size,
                    RenderSize = new System.Windows.Size(size, size)
                };

                pieChart.Series.Add(new PieSeries
                {
                    ItemsSource = dataPoint.DataSeries,
                    ValueBinding = new PropertyNameDataPointBinding("Value"),
                    SliceStyleSelector = StyleSelector,
                    ShowLabels = false
                });

                return pieChart;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
