namespace WelleLia.REAL.OfficeWrapper
{
    /// <summary>
    /// Sorting order taken by ReWorksheet.Sort.
    /// </summary>
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
