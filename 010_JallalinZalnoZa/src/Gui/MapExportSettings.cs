namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// Map options of a PowerPoint export: with MapAutoZoom the map zooms to each loop member's data
    /// before its slide is drawn.
    /// </summary>
    internal class MapExportSettings
    {
        public bool MapAutoZoom { get; set; }
    }
}
