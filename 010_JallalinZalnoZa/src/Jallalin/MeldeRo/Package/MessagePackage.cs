/*
 * Text message tagged 0x50, built either from a string or from received bytes holding the tag and
 * one terminated UTF-16 string; ToBytes writes the same layout, so the sent and received forms
 * match.
 */
using System.Text;
using Jallalin.MeldeRo.Package;

namespace Jallalin.MeldeRo.Package
{
    class MessagePackage : CubePackage
    {
        private string message;
        public string Message
        {
            get { return message; }
        }

        public MessagePackage(string message)
        {
            this.message = message;
        }

        public MessagePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            message = br.ReadString();
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x50);
            bw.WriteString(Message);
            return bw.GetBytes();
        }
    }
}
