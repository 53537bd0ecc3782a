using System;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// How a tab's table is laid out: decimals shown in the data cells, the width of the row
    /// header columns and which headers stay in place when the table scrolls.
    /// </summary>
    internal class TableViewConfiguration
    {
        /// <summary>
        /// None keeps only the column headers on top; Full keeps the row headers too; Intelligent
        /// keeps the row headers only while they take at most half the view's width.
        /// </summary>
        internal enum FreezeType
        {
            None,
            Full,
            Intelligent
        }

        internal const int MaxDecimals = 10;

        private FreezeType freezed = FreezeType.Intelligent;
        private int numberOfDecimals = 2;
        private int rowsWidth = 120;

        /// <summary>Raised when a setting changes, so the table is laid out again.</summary>
        public event EventHandler Changed;

        public FreezeType Freezed
        {
            get { return freezed; }
            set
            {
                if (freezed == value)
                    return;
                freezed = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public int NumberOfDecimals
        {
            get { return numberOfDecimals; }
            set
            {
                value = Math.Max(0, Math.Min(MaxDecimals, value));
                if (numberOfDecimals == value)
                    return;
                numberOfDecimals = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Width in pixels of each row header column.</summary>
        public int RowsWidth
        {
            get { return rowsWidth; }
            set
            {
                if (rowsWidth == value)
                    return;
                rowsWidth = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void IncreaseNumberOfDecimals()
        {
            NumberOfDecimals++;
        }

        public void DecreaseNumberOfDecimals()
        {
            NumberOfDecimals--;
        }
    }
}
