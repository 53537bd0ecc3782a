namespace Jallalin.ZalnoZa.Gui.CbScript
{
    /// <summary>
    /// What a script property applies to: every tab (General), or only tabs shown as a chart or a map.
    /// </summary>
    internal enum CbScriptPropertyContext
    {
        General,
        Chart,
        Map
    }
}
