namespace WelleLia.CubeBrowser.Data.Configuration.Map
{
    /// <summary>
    /// The chart drawn at each map point. PieChart, BarChart and Flat are the names the map view
    /// uses for Pie, Bar and Symbol.
    /// </summary>
    public enum EMapPointChartType
    {
        Pie = 0,
        Bar = 1,
        Symbol = 2,
        PieChart = Pie,
        BarChart = Bar,
        Flat = Symbol
    }

    /// <summary>
    /// How the size of a map chart is chosen. Default, Custom and DiameterScaled are the names
    /// the map legend uses for Auto, AreaScaled and RadiusScaled.
    /// </summary>
    public enum EMapChartSizeType
    {
        Auto = 0,
        Fixed = 1,
        AreaScaled = 2,
        RadiusScaled = 3,
        Default = Auto,
        Custom = AreaScaled,
        DiameterScaled = RadiusScaled
    }

    /// <summary>
    /// Which map points get a label. DynamicTop and StaticTop are the names the map view uses for
    /// Largest and TopN.
    /// </summary>
    public enum EMapLabelDisplayType
    {
        None = 0,
        All = 1,
        Largest = 2,
        TopN = 3,
        DynamicTop = Largest,
        StaticTop = TopN
    }

    /// <summary>
    /// Whether chart slices are coloured by value item or by geographical item.
    /// </summary>
    public enum EMapChartColorBehavior
    {
        ValueItemColor = 0,
        GeographicalColor = 1
    }

    /// <summary>
    /// Whether bar charts share one scale or are scaled to the zoomed view.
    /// </summary>
    public enum EMapBarChartSelectedScale
    {
        Common = 0,
        Zoomed = 1
    }
}
