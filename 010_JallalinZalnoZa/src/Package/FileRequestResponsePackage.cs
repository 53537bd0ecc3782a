using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// str relative path, byte keep-compressed, int length, then the file (LZMA-compressed unless
    /// KeepCompressed says the file is stored as it is).
    /// </summary>
    class FileRequestResponsePackage : CubePackage
    {
        public string FileRelativePath { get; private set; }
        public bool KeepCompressed { get; private set; }
        public byte[] FileContent { get; private set; }

        public FileRequestResponsePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            FileRelativePath = br.ReadString();
            KeepCompressed = br.ReadBool();
            FileContent = br.ReadBytes(br.ReadInt());
        }
    }
}
