/*
 * Reads the tag, then one status byte stored as an int between 0 and 255, passed through without
 * interpretation.
 */
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class RegisterKeyResponsePackage : CubePackage
    {
        private int accepted;
        public int Accepted
        {
            get { return accepted; }
            set { accepted = value; }
        }

        public RegisterKeyResponsePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            accepted = br.ReadByte();
        }
    }
}
