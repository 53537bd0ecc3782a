using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// One value of the table, at leaf column X and leaf row Y. NaN is a blank cell.
    /// </summary>
    internal class TableViewDataCell : TableViewCell
    {
        public TableViewDataCell(int x, int y, int width, int height, float value, bool isTotal, MeasureField measure)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Value = value;
            IsTotal = isTotal;
            Measure = measure;
        }

        public int X { get; }
        public int Y { get; }
        public int Width { get; }
        public int Height { get; }
        public float Value { get; }
        public bool IsTotal { get; }
        public MeasureField Measure { get; }

        public override string ToolTipText => Measure == null ? Value.ToString() : Measure + ": " + Value;
    }
}
