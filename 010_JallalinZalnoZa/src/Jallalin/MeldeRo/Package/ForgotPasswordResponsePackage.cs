/*
 * Parses a reply made of the tag, one status byte and a username string.
 */
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class ForgotPasswordResponsePackage : CubePackage
    {
        private bool accepted;
        public bool Accepted
        {
            get { return accepted; }
            set { accepted = value; }
        }

        private string username;
        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public ForgotPasswordResponsePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            // Only the value 1 counts as accepted; 0, 2 or any other byte gives false.
            if (br.ReadByte() == 1)
            {
                accepted = true;
            }
            else
            {
                accepted = false;
            }
            // The username follows the status byte in both cases.
            username = br.ReadString();
        }
    }
}
