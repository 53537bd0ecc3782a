namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    /// <summary>
    /// What happened to the custom layer list.
    /// </summary>
    public enum CustomLayersEvents
    {
        Changed,
        Added,
        Removed,
        Sorted
    }
}
