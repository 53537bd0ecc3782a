using Jallalin.ZalnoZa.Datastructure.License;

namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// Asks for the active cube's structure; the server answers with the index (0x61), the patterns
    /// (0x6F) and the extensions (0x74).
    /// </summary>
    class RequestCubePackage : CubePackage
    {
        public override byte[] ToBytes()
        {
            ByteWriter bw = new ByteWriter();
            bw.WriteByte(0x60);
            bw.WriteInt(UserLicense.Instance.ActiveCube.Id);
            return bw.GetBytes();
        }
    }
}
