/*
 * Outbound message: tag 0x38 followed by the email address as a UTF-16 string with its 0x03
 * terminator; the address must not be null.
 */
using System.Text;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    internal class ForgotPasswordPackage : CubePackage
    {
        private string emailAddress;
        public ForgotPasswordPackage(string emailAddress)
        {
            this.emailAddress = emailAddress;
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x38); //Package ID
            bw.WriteString(emailAddress);
            return bw.GetBytes();
        }
    }
}
