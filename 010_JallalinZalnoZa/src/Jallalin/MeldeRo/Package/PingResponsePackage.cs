/*
 * Serializes a ping reply as a single type byte with no payload.
 */
using System.Text;

namespace Jallalin.MeldeRo.Package{
  class PingResponsePackage : CubePackage {

    public PingResponsePackage() {
    }

    public override byte[] ToBytes() {
      ByteWriter bw = new ByteWriter();
      bw.WriteByte(82);
      return bw.GetBytes();

    }
  }
}
