/*
 * Decodes one measure's link package, caches its decompressed body and later adds one link per id
 * to a MeasureField. The constructor does the parsing and the caching. LoadInto can then be
 * called, and each call reads the same buffer with a new reader.
 */
using System.IO;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using SevenZip.Compression.LZMA;
using WelleLia.FileControl;

namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// One measure's links: int cubeId, uint valueId, then the LZMA-compressed body of uint32 split
    /// field ids. The body is cached where MeasureField.LoadFromFile reads it.
    /// </summary>
    class StructureFragmentValuePackage : CubePackage
    {
        private readonly byte[] buffer;

        public uint ValueId { get; private set; }

        public StructureFragmentValuePackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            int cubeId = br.ReadInt();
            ValueId = br.ReadUInt();
            buffer = SevenZipHelper.Decompress(br.ReadToEnd());
            try
            {
                var cachePath = Path.Combine(FilePath.UserData, "SystemFiles", UserLicense.Instance.Username, "Cache");
                Directory.CreateDirectory(cachePath);
                // Cube 3 and measure 12 give the file name value_3_12.bin; a failed write is
                // ignored.
                File.WriteAllBytes(Path.Combine(cachePath, "value_" + cubeId + "_" + ValueId + ".bin"), buffer);
            }
            catch { }
        }

        public void LoadInto(MeasureField field)
        {
            BinaryReader br = new BinaryReader(new MemoryStream(buffer));
            // Each link takes four bytes: a 12-byte body adds 3 links, each one tying field.Id to
            // one split field id.
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                field.AddLink(new MeasureLink(field.Id, br.ReadUInt32()));
            }
        }
    }
}
