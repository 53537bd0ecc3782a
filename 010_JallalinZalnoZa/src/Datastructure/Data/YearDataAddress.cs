/*
 * Locates one cell of a tagged table for a given year; the one-argument constructor makes an entry
 * for a year with no cell, with X and Y 0 and Table Empty.
 */
namespace Jallalin.ZalnoZa.Datastructure.Data
{
    struct YearDataAddress
    {
        public int Year;

        public int X;
        public int Y;
        public YearDataAddressTable Table;

        public YearDataAddress(int year, int x, int y, YearDataAddressTable table)
        {
            this.Year = year;
            this.X = x;
            this.Y = y;
            this.Table = table;
        }

        public YearDataAddress(int year)
        {
            this.Year = year;
            this.X = 0;
            this.Y = 0;
            this.Table = YearDataAddressTable.Empty;
        }
    }
}
