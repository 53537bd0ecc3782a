namespace WelleLia.CubeBrowser.Data
{
    /// <summary>
    /// How an item's value is combined when lines are added up: as the item alone, summed,
    /// averaged, counted or as the total sum.
    /// </summary>
    public enum ItemCompositionMode
    {
        ItemOnly = 0,
        Summation = 1,
        Average = 2,
        Count = 3,
        TotalSum = 4
    }

    /// <summary>
    /// A header item that says how its lines combine into totals.
    /// </summary>
    public interface ICompositionalItem
    {
        ItemCompositionMode CompositionMode { get; }
    }
}
