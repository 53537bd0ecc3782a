namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    /// <summary>
    /// Loading comes first, so an unset ItemMemberState field reads as Loading.
    /// </summary>
    internal enum ItemMemberState
    {
        Loading,
        Normal,
        // Shown but not highlighted or made active in the field list.
        Disabled
    }

    internal delegate void ItemRequestInvalidationHandler(global::Jallalin.ZalnoZa.Gui.ToolPanelElements.ToolPanelItem item);
}
