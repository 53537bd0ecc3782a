namespace WelleLia.CubeBrowser.Data.Map
{
    /// <summary>
    /// Units for map distances and areas.
    /// </summary>
    public enum EMeasurementSystem
    {
        Metric = 0,
        Imperial = 1,
        Us = 2
    }
}
