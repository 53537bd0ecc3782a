namespace Jallalin.ZalnoZa.DataView.Drawing
{
    /// <summary>How a series is painted: as a line with markers, or as filled shapes.</summary>
    internal enum SeriesBrushType
    {
        Solid,
        Line
    }
}
