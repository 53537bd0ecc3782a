namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// Full: the view fills the view area of the tab panel. Fixed: the view keeps the size it is
    /// given (the export and copy previews).
    /// </summary>
    internal enum DataViewSizeMode
    {
        Full,
        Fixed
    }
}
