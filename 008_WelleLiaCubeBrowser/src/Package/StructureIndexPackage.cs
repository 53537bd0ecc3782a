/*
 * Keeps the whole raw message as Index. After the type byte and an id that is not kept, it reads
 * the cell count and the expiry time.
 */
using System;

namespace WelleLia.CubeBrowser.Package
{
    public class StructureIndexPackage : CubePackage
    {
        public int CellsToCopy { get; private set; }
        public byte[] Index { get; set; }
        public DateTime ExpireDate { get; set; }

        public StructureIndexPackage(byte[] input) : base()
        {
            Index = input;
            var b = new ByteReader(input);
            b.ReadByte();
            var selectedId = b.ReadInt();
            CellsToCopy = b.ReadInt();
            // If the trailing ticks are missing or not valid, ExpireDate stays at its default.
            try
            {
                ExpireDate = new DateTime(b.ReadLong());
            }
            catch (Exception)
            {
            }
        }
    }
}
