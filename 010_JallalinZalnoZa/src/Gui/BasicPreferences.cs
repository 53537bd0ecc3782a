namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// Value types of the basic export preferences (Properties.Exporter).
    /// </summary>
    internal static class BasicPreferences
    {
        /// <summary>
        /// Full exports the view at its own size; Custom uses Exporter.CustomSize.
        /// </summary>
        internal enum ExportSizeMode
        {
            Full,
            Custom
        }
    }
}
