namespace Jallalin.ZalnoZa.Datastructure
{
    /// <summary>A cell position in the table: column x, row y.</summary>
    public class Coord
    {
        public int x;
        public int y;

        public Coord()
        {
        }

        public Coord(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// A rectangle of table cells, corners included. UL holds the smaller and BR the larger column
    /// and row, whatever order the corners are given in.
    /// </summary>
    public class Rect
    {
        public Coord UL { get; private set; }
        public Coord BR { get; private set; }

        internal Rect(TableContent table, Coord a, Coord b)
            : this(table, a.x, a.y, b.x, b.y)
        {
        }

        internal Rect(TableContent table, int x1, int y1, int x2, int y2)
        {
            UL = new Coord(System.Math.Min(x1, x2), System.Math.Min(y1, y2));
            BR = new Coord(System.Math.Max(x1, x2), System.Math.Max(y1, y2));
        }

        public bool Contains(Coord c)
        {
            return c.x >= UL.x && c.x <= BR.x && c.y >= UL.y && c.y <= BR.y;
        }

        public bool Equals(Rect other)
        {
            return other != null && other.UL.x == UL.x && other.UL.y == UL.y && other.BR.x == BR.x && other.BR.y == BR.y;
        }
    }
}
