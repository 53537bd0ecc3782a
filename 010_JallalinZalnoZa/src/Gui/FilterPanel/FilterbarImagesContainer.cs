namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    // KeyIsPressedHandler, KeyIsDownHandler, FocusQuickFindHandler (FilterFieldMemberPanel.cs) and
    // TabClickedHandler (FilterFieldTab.cs) stand beside their users.

    internal enum SelectionMode
    {
        /// <summary>
        /// All is 0 and so is the default when a SelectionMode field is left unset.
        /// </summary>
        All = 0,
        Visible = 1
    }
}
