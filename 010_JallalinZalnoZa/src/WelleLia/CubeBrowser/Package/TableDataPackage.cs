using Jallalin.MeldeRo.Package;
using WelleLia.CubeBrowser.Data;

namespace WelleLia.CubeBrowser.Package
{
    /// <summary>
    /// The server's answer to a TableRequestPackage. Layout after the id 0x6A: long RequestId, byte
    /// IsSameVersion, the column dimension, the row dimension (each: int levels, int lines, then per
    /// level uint field id and one uint member id per line; the measures level has field id 0 and
    /// measure ids), then lines(columns)×lines(rows) floats, column by column; NaN marks no data.
    /// </summary>
    public class TableDataPackage : CubePackage
    {
        public long RequestId { get; private set; }
        public bool IsSameVersion { get; private set; }
        public DataTable DataTable { get; private set; }

        public TableDataPackage(byte[] input)
        {
            var br = new ByteReader(input);
            br.ReadByte();
            RequestId = br.ReadLong();
            IsSameVersion = br.ReadBool();
            DataTable = new DataTable();
            readDimension(br, DataTable.ColDim);
            readDimension(br, DataTable.RowDim);
            for (int x = 0; x < DataTable.Width; x++)
                for (int y = 0; y < DataTable.Height; y++)
                    DataTable[x, y] = br.ReadFloat();
        }

        private static void readDimension(ByteReader br, DataDimension<uint, uint> dimension)
        {
            int levels = br.ReadInt();
            int lines = br.ReadInt();
            for (int level = 0; level < levels; level++)
            {
                dimension.AddLevel(br.ReadUInt());
                for (int line = 0; line < lines; line++)
                    dimension.AddItem(new DataAxisItem<uint>(br.ReadUInt()), level);
            }
        }
    }
}
