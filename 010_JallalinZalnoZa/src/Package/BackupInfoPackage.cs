using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// The server's help text for a field, folder or item: str FieldID, str Description.
    /// </summary>
    class BackupInfoPackage : CubePackage
    {
        public string FieldID { get; private set; }
        public string Description { get; private set; }

        public BackupInfoPackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            FieldID = br.ReadString();
            Description = br.ReadString();
        }
    }
}
