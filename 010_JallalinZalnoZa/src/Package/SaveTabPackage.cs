/*
 * A package whose constructor only consumes the first input byte and whose ToBytes emits a single
 * fixed byte with no payload.
 */
using System.Text;
using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    class SaveTabPackage : CubePackage
    {
        internal SaveTabPackage(byte[] input)
        {
            ByteReader dr = new ByteReader(input);
            dr.ReadByte();
        }

        public override byte[] ToBytes()
        {
            ByteWriter dw = new ByteWriter();
            dw.WriteByte(151);

            return dw.GetBytes();
        }
    }
}
