namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// A header cell over the data whose text is given as shown, not taken from a field or member.
    /// </summary>
    internal class TableViewDataHeader : TableViewCell
    {
        public TableViewDataHeader(string displayedValue)
        {
            DisplayedValue = displayedValue;
        }

        public string DisplayedValue { get; }

        public override string ToolTipText => DisplayedValue;
    }
}
