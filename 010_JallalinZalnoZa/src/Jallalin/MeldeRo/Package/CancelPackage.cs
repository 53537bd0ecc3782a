/*
 * Outbound 9-byte message: the tag 0x69 followed by the 8-byte request id; 0x69 is also the tag
 * that fromBytes maps to DataPackage.
 */
using System.Text;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class CancelPackage : CubePackage
    {
        private long requestId;

        public CancelPackage(long requestId)
        {
            this.requestId = requestId;
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x69);
            bw.WriteLong(requestId);
            return bw.GetBytes();
        }
    }
}
