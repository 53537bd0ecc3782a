namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// A place in a copied table covered by the header above it (the header spans it).
    /// </summary>
    internal class CopyCellMergeUp
    {
    }
}
