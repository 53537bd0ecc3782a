using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// Asks for one file by its path relative to the server's file store; answered by 0x85.
    /// </summary>
    class FileRequestPackage : CubePackage
    {
        public string FileRelativePath { get; set; }

        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x84);
            bw.WriteString(FileRelativePath);
            return bw.GetBytes();
        }
    }
}
