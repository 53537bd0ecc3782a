/*
 * Decodes a compressed list of display patterns. After the type byte, the rest of the message is
 * LZMA-decompressed. Records marked 170 then fill Patterns and records marked 171 fill
 * CountryCodePatterns, each keyed by the pattern's UniqueIdentifier. Both kinds share one field
 * layout: two strings, six color bytes, the font name, four size and style bytes, a group id and a
 * split item name.
 */
using System.Collections.Generic;
using WelleLia.CubeBrowser.Structure;
using SevenZip.Compression.LZMA;

namespace WelleLia.CubeBrowser.Package
{
    public class StructurePatternPackage : CubePackage
    {
        public Dictionary<string, PatternInfo> Patterns = new Dictionary<string, PatternInfo>();
        public Dictionary<string, PatternInfo> CountryCodePatterns = new Dictionary<string, PatternInfo>();

        public StructurePatternPackage(byte[] input) : base()
        {
            var b = new ByteReader(input);
            b.ReadByte();
            b = new ByteReader(SevenZipHelper.Decompress(b.ReadToEnd()));

            // All 170 records must come before the 171 records. Each loop stops at the first other
            // marker, so a 170 that follows a 171 ends parsing.
            while (b.PeekByte() == 170)
            {
                b.ReadByte();

                var p = new PatternInfo();
                p.Name = b.ReadString();
                p.ShowName = b.ReadString();
                p.RedBack = b.ReadByte();
                p.GreenBack = b.ReadByte();
                p.BlueBack = b.ReadByte();
                p.RedText = b.ReadByte();
                p.GreenText = b.ReadByte();
                p.BlueText = b.ReadByte();
                p.FontName = b.ReadString();
                p.FontSize = b.ReadByte();
                p.FontStyle = b.ReadByte();
                p.Height = b.ReadByte();
                p.WhiteSpace = b.ReadByte();
                // A stored -1 means no cube group and becomes null.
                int? id = b.ReadInt();
                p.CubeGroupId = id == -1 ? null : id;
                p.SplitItemName = b.ReadString();
                // Dictionary.Add throws on a repeated identifier, which aborts the constructor.
                Patterns.Add(p.UniqueIdentifier, p);
            }

            while (b.PeekByte() == 171)
            {
                b.ReadByte();

                var p = new PatternInfo();
                p.Name = b.ReadString();
                p.ShowName = b.ReadString();
                p.RedBack = b.ReadByte();
                p.GreenBack = b.ReadByte();
                p.BlueBack = b.ReadByte();
                p.RedText = b.ReadByte();
                p.GreenText = b.ReadByte();
                p.BlueText = b.ReadByte();
                p.FontName = b.ReadString();
                p.FontSize = b.ReadByte();
                p.FontStyle = b.ReadByte();
                p.Height = b.ReadByte();
                p.WhiteSpace = b.ReadByte();
                int? id = b.ReadInt();
                p.CubeGroupId = id == -1 ? null : id;
                p.SplitItemName = b.ReadString();
                CountryCodePatterns.Add(p.UniqueIdentifier, p);
            }
        }
    }
}
