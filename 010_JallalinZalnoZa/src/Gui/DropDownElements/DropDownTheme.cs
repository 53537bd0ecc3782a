namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// Which drop-down design a DropDownForm paints with: the fixed ribbon's or the contextual
    /// (table, chart, map) ribbons'.
    /// </summary>
    internal enum DropDownTheme
    {
        Fixed,
        Contextual
    }
}
