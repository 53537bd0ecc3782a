namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    /// <summary>
    /// Values of ActiveSplitFieldButton.Related: how many of the data fields relate to the split
    /// field. Paint colours None red and Partial orange.
    /// </summary>
    internal static class RelatedField
    {
        internal const int None = 0;
        internal const int Partial = 1;
        internal const int All = 2;
    }
}
