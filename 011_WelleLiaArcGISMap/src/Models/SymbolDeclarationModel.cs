namespace WelleLia.ArcGISMap.Models
{
    /// <summary>
    /// A layer's symbol declaration (JSON). Type is the geometry type's name ("Point", "Polyline",
    /// "Polygon"); colours are [A, R, G, B].
    /// </summary>
    public class SymbolDeclarationModel
    {
        public string Type { get; set; }
        public int[] Color { get; set; }
        public double Transparency { get; set; }
        public string PointStyle { get; set; }
        public double PointSize { get; set; }
        public double PointOutlineSize { get; set; }
        public int[] PointOutlineColor { get; set; }
        public string PointImage { get; set; }
        public string LineStyle { get; set; }
        public double LineWidth { get; set; }
        public double PolygonOutlineWidth { get; set; }
        public int[] PolygonOutlineColor { get; set; }
    }
}
