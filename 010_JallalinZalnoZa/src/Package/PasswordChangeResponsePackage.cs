/*
 * Parses a password-change reply: it skips the first byte and reads an int as the answer.
 */
using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    class PasswordChangeResponsePackage : CubePackage
    {
        public PasswordChangeResponseAnswer Answer;

        public PasswordChangeResponsePackage(byte[] input)
        {
            ByteReader dr = new ByteReader(input);
            dr.ReadByte();
            int answer = dr.ReadInt();
            // An enum cast does not check the value, so an unlisted number still becomes an
            // Answer.
            this.Answer = (PasswordChangeResponseAnswer)answer;
        }
    }
}
