// Stand-in for Telerik UI for WPF's ChartView (RadPieChart, RadCartesianChart, series, axes; not
// served): plain WPF controls that keep their series and settings. They draw no chart: a series'
// values stay in ItemsSource.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]

namespace Telerik.Charting
{
    public enum AxisLabelFitMode { None, MultiLine, Rotate }

    /// <summary>A series' point, as a style selector gets it; DataItem is its ItemsSource item.</summary>
    public abstract class DataPoint
    {
        public object DataItem { get; internal set; }
    }
}

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class ChartSeries : Control
    {
        public IEnumerable ItemsSource { get; set; }
        public DataPointBinding ValueBinding { get; set; }
        public bool ShowLabels { get; set; }
    }

    public class PieSeries : ChartSeries
    {
        public StyleSelector SliceStyleSelector { get; set; }
    }

    public class BarSeries : ChartSeries
    {
        public DataPointBinding CategoryBinding { get; set; }
        public StyleSelector DefaultVisualStyleSelector { get; set; }
    }

    public abstract class DataPointBinding
    {
        /// <summary>The value the binding takes from one item.</summary>
        public abstract object GetValue(object instance);
    }

    /// <summary>Reads the named property of each item by reflection.</summary>
    public class PropertyNameDataPointBinding : DataPointBinding
    {
        public PropertyNameDataPointBinding(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override object GetValue(object instance) => instance?.GetType().GetProperty(PropertyName)?.GetValue(instance);
    }

    public abstract class Axis : Control
    {
    }

    public class CategoricalAxis : Axis
    {
        public AxisLabelFitMode LabelFitMode { get; set; }
        public double LabelRotationAngle { get; set; }
    }

    public class LinearAxis : Axis
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    public class RadPieChart : Control
    {
        public ObservableCollection<PieSeries> Series { get; } = new ObservableCollection<PieSeries>();
    }

    public class RadCartesianChart : Control
    {
        public ObservableCollection<ChartSeries> Series { get; } = new ObservableCollection<ChartSeries>();
        public Axis HorizontalAxis { get; set; }
        public Axis VerticalAxis { get; set; }
    }
}
