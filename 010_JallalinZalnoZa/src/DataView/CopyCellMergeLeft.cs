namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// A place in a copied table covered by the header to its left (the header spans it).
    /// </summary>
    internal class CopyCellMergeLeft
    {
    }
}
