/*
 * Inbound message whose constructor reads only the tag byte; it has no fields.
 */
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class ThrowOutPackage : CubePackage
    {
        public ThrowOutPackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
        }
    }
}
