using Jallalin.MeldeRo.Package;

namespace Jallalin.ZalnoZa.Package
{
    /// <summary>
    /// Asks which asset reports the server holds; answered by 0x87.
    /// </summary>
    class AssetReportMappingRequestPackage : CubePackage
    {
        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x86);
            return bw.GetBytes();
        }
    }
}
