namespace WelleLia.ArcGISMap.Models
{
    /// <summary>An entry of the symbol size legend: a circle and the total it stands for.</summary>
    public class DataSizeLegendInfo
    {
        public double CircleDiameter { get; set; }
        public double MaxDiameter { get; set; }
        public double TotalValue { get; set; }

        /// <summary>Shown before the value, e.g. "≥"; empty for none.</summary>
        public string ComparisonOperator { get; set; }
    }
}
