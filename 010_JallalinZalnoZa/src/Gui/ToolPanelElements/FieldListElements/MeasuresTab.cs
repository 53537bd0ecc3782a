namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    internal delegate void KeyChangedHandler(System.Windows.Forms.KeyEventArgs args);

    /// <summary>
    /// filterActive tells the handler whether a filter is now in force, so it need not query the
    /// QuickFind.
    /// </summary>
    internal delegate void FilterChangedHandler(global::Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements.QuickFind source, bool filterActive);

    internal delegate void FilterSelectionHandler();

    // FocusQuickFindHandler stands in FieldListView.cs (a delegate of that name is also declared
    // in the FilterPanel namespace, so code that imports both namespaces must qualify it).

    /// <summary>
    /// This delegate is public while the others here are internal.
    /// </summary>
    public delegate void FilterSelectNextHandle(int index);
}
