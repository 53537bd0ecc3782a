namespace Jallalin.ZalnoZa.IO
{
    /// <summary>
    /// An item a saved tab names that could not be restored: its id, its kind ("ValueItem",
    /// "SplitItem", "MemberItem"), the split it belongs to and the tab it was in.
    /// </summary>
    internal class ItemDescriptor
    {
        public uint ItemId { get; set; }
        public string ItemType { get; set; }
        public string ParentItemName { get; set; }
        public string ParentTabName { get; set; }
    }
}
