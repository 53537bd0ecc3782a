/*
 * Parses a structure fragment message: after the leading type byte come the cube id, the level id
 * and an LZMA-compressed body. The decompressed body is written to Cache\level_<cube>_<level>.bin
 * under the user data folder, and ToBytes returns it unchanged.
 */
using System.IO;
using Jallalin.MeldeRo.Package;
using WelleLia.FileControl;
using SevenZip.Compression.LZMA;

namespace WelleLia.CubeBrowser.Package
{
    public class StructureFragmentPackage : CubePackage
    {
        private byte[] buffer;

        public int CubeId { get; set; }
        public uint LevelId { get; set; }

        public StructureFragmentPackage(byte[] input) : base()
        {
            var b = new ByteReader(input);
            b.ReadByte();
            CubeId = b.ReadInt();
            LevelId = b.ReadUInt();
            buffer = b.ReadToEnd();
            buffer = SevenZipHelper.Decompress(buffer);
            // Failures while writing the cache are ignored, so the package can still be used.
            try
            {
                var path = FilePath.UserData + "Cache";
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
                FileExtensions.WriteAllBytes(FilePath.UserData + "Cache\\level_" + CubeId + "_" + LevelId + ".bin", buffer);
            }
            catch { }
        }

        public override byte[] ToBytes()
        {
            return buffer;
        }
    }
}
