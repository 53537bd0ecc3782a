using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Gui.Help;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// Asks the server for the help text the web service could not give: str id, byte QuickInfoType.
    /// </summary>
    class RequestBackupInfoPackage : CubePackage
    {
        private readonly string fieldId;
        private readonly QuickInfoType infoType;

        public RequestBackupInfoPackage(string fieldId, QuickInfoType infoType)
        {
            this.fieldId = fieldId;
            this.infoType = infoType;
        }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x78);
            bw.WriteString(fieldId);
            bw.WriteByte((byte)infoType);
            return bw.GetBytes();
        }
    }
}
