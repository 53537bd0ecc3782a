namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    /// <summary>
    /// Point styles; the name is the text stored in PointSymbologyConfiguration.Style.
    /// </summary>
    public enum EPointStyles
    {
        Circle,
        Square,
        Symbol
    }

    /// <summary>
    /// Line styles; the name is the text stored in LineSymbologyConfiguration.Style.
    /// </summary>
    public enum ELineStyles
    {
        Solid,
        Dash,
        Dot
    }
}
