/*
 * Holds one drawable grid cell: its rectangle, fill brush, text, header flag and the name of the
 * data column it belongs to, all fixed at construction. Two cells are equal when all five of these
 * values match.
 */
using System;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.VisualDataManager
{
    public class Cell
    {
        public Rectangle CellShape { get; }
        public Brush CellBrush { get; }
        public string Text { get; }
        public bool IsHeader { get; }
        public string DataColumnName { get; }

        public Cell(int x, int y, int w, int h,
                        Brush cellBrush,
                        string text,
                        bool isHeader,
                        string dataColumnName)
        {
            this.CellShape = new Rectangle(x, y, w, h);
            this.CellBrush = cellBrush;
            this.Text = text;
            this.IsHeader = isHeader;
            this.DataColumnName = dataColumnName;
        }

        public override bool Equals(object obj)
        {
            var val = (Cell)obj;
            // A null argument, or a cell without a brush, compares unequal.
            if (val?.CellBrush == null)
                return false;
            return val.CellBrush.Equals(this.CellBrush)
                && val.CellShape.Equals(this.CellShape)
                && val.IsHeader == this.IsHeader
                && val.Text == this.Text
                && val.DataColumnName == this.DataColumnName;
        }

        /// <summary>
        /// CellShape is left out of the hash, but cells that are equal still hash alike because the
        /// other four values must match too.
        /// </summary>
        public override int GetHashCode()
        {
            return this.CellBrush.GetHashCode() 
                ^ this.Text.GetHashCode() 
                ^ this.IsHeader.GetHashCode() 
                ^ this.DataColumnName.GetHashCode();
        }
    }
}
