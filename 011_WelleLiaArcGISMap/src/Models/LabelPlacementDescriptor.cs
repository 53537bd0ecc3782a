namespace WelleLia.ArcGISMap.Models
{
    /// <summary>A label placement: the text shown to the user and the value the label JSON takes.</summary>
    public class LabelPlacementDescriptor
    {
        public string Text { get; set; }
        public string Value { get; set; }

        public override string ToString() => Text;
    }
}
