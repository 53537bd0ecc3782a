namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    internal delegate void KeyIsPressedHandler(System.Windows.Forms.KeyPressEventArgs e);

    internal delegate void KeyIsDownHandler(System.Windows.Forms.KeyEventArgs e);

    internal delegate void FocusQuickFindHandler();

    /// <summary>
    /// The tab that was clicked is passed, so one handler can serve every tab.
    /// </summary>
    internal delegate void TabClickedHandler(global::Jallalin.ZalnoZa.Gui.FilterPanel.FilterFieldTab source);

    internal enum SelectionMode
    {
        /// <summary>
        /// All is 0 and so is the default when a SelectionMode field is left unset.
        /// </summary>
        All = 0,
        Visible = 1
    }
}
