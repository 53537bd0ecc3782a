namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// Base TableView Cell that has common behaviour for headers and data cells
    /// </summary>
    internal abstract class TableViewCell
    {
        /// <summary>
        /// Stored flag only; nothing in this class reads it to decide whether ToolTipText is shown.
        /// </summary>
        public bool ShowTooltip { get; set; }

        /// <summary>
        /// Tooltip text of the cell
        /// </summary>
        public virtual string ToolTipText => "Tooltip text";
    }
}
