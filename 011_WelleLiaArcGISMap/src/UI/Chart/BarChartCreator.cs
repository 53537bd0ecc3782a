/*
 * Builds a square Telerik bar chart for one map point. It draws one bar per item in the point's
 * DataSeries, with categories from CombinedDataSplitFieldValue and heights from Value. The base
 * class then lays the chart out and exports it as a map symbol.
 */
using WelleLia.ArcGISMap.Models;
using GalaSoft.MvvmLight.Ioc;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using WelleLia.ArcGISMap.UI.Selectors;

namespace WelleLia.ArcGISMap.UI.Chart
{
    internal class BarChartCreator : MapSymbolCreator
    {
        [PreferredConstructor]
        public BarChartCreator()
        {
        }

        public BarChartCreator(StyleSelector styleSelector) : base(styleSelector)
        {
        }

        /// <summary>
        /// Each read resolves BarStyleSelector from the default SimpleIoc container, so this getter
        /// never returns a selector passed to the constructor.
        /// </summary>
        public override StyleSelector StyleSelector => SimpleIoc.Default.GetInstance<BarStyleSelector>();

        public override System.Windows.FrameworkElement CreateMapSymbol(MapDataPoint dataPoint, double max = 0)
        {
            try
            {
                // A null PointWidth gives a size of 0, and the chart has no lower size limit here,
                // unlike the pie chart.
                double size = dataPoint.PointWidth ?? 0;
                var barChart  = new RadCartesianChart {
                    HorizontalAxis = new CategoricalAxis { LabelFitMode = AxisLabelFitMode.Rotate, LabelRotationAngle = 90 },
                    VerticalAxis = new LinearAxis(),
                    Width = size,
                    Height = size,
                    MinWidth = size,
                    MinHeight = size,
                };

                barChart.Series.Add (
                        new BarSeries {      
                            ItemsSource = dataPoint.DataSeries,
                            CategoryBinding = new PropertyNameDataPointBinding("CombinedDataSplitFieldValue"),
                            ValueBinding = new PropertyNameDataPointBinding("Value"),
                            DefaultVisualStyleSelector = StyleSelector
                        }
                );

                // A nonzero max pins the axis so bars stay comparable across points, e.g. with max
                // 200, a Value of 50 reaches a quarter of the height on every chart; with 0 each
                // chart scales itself.
                if (max != 0)
                {   
                    ((LinearAxis)barChart.VerticalAxis).Maximum = max;
                    ((LinearAxis)barChart.VerticalAxis).Minimum = 0;
                }

                return barChart;
            }
            catch(System.Exception )
            {
                // Rethrows the original exception unchanged, keeping its stack trace.
                throw;
            }           
        }
    }
}
