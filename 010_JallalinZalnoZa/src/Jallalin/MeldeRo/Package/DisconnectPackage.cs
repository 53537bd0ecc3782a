/*
 * Message tagged 0x53 in both directions: received bytes are ignored, and sending writes only that
 * tag byte.
 */
using System.Linq;
using System.Text;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class DisconnectPackage : CubePackage
    {
        public DisconnectPackage()
        {
        }

        public DisconnectPackage(byte[] input)
        {
            //Blank, not using the message send from the server
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x53);
            return bw.GetBytes();
        }
    }
}
