/*
 * Outbound 5-byte message: the tag 0x5D followed by the int 0, with no other fields.
 */
using System.Text;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class RequestUpdatePackage : CubePackage
    {
        public RequestUpdatePackage()
        {
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x5D);
            bw.WriteInt(0);
            return bw.GetBytes();
        }
    }
}
