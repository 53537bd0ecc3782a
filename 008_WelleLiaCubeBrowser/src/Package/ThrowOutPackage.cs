/*
 * Carries no data; parsing only consumes the leading type byte.
 */
namespace WelleLia.CubeBrowser.Package
{
    internal class ThrowOutPackage : CubePackage
    {
        public ThrowOutPackage(byte[] input) : base()
        {
            var b = new ByteReader(input);
            b.ReadByte();
        }
    }
}
