namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// The structure's extension records (type byte, int length, body), read by
    /// CubeStructure.updateStructureExtension.
    /// </summary>
    class StructureExtensionPackage : CubePackage
    {
        public byte[] Extensions { get; private set; }

        public StructureExtensionPackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            Extensions = br.ReadToEnd();
        }
    }
}
