/*
 * Parses a compressed list of display patterns into two dictionaries keyed by UniqueIdentifier.
 * Everything after the tag is LZMA data that SevenZipHelper expands, and a new reader then runs
 * over the expanded bytes. Records marked 0xAA go to Patterns and records marked 0xAB go to
 * CountryCodePatterns, with an identical layout. Every 0xAA record must come before the first 0xAB
 * one.
 */
using System.Collections.Generic;
using SevenZip.Compression.LZMA;
using Jallalin.MeldeRo.Package;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Datastructure;

namespace Jallalin.MeldeRo.Package
{
    class StructurePatternPackage : CubePackage
    {
        public Dictionary<string, PatternInfo> Patterns = new Dictionary<string, PatternInfo>();
        public Dictionary<string, PatternInfo> CountryCodePatterns = new Dictionary<string, PatternInfo>();
       
        public StructurePatternPackage(byte[] input)
        {
            ByteReader br = new ByteReader(input);
            br.ReadByte();
            // ReadToEnd passes on all remaining bytes, so the compressed data carries no length
            // prefix.
            byte[] inputBytes = SevenZipHelper.Decompress(br.ReadToEnd());

             br = new ByteReader(inputBytes);
            // PeekByte returns 0 at the end, which ends both loops once the data runs out.
            while (br.PeekByte() == 0xAA)
            {
                br.ReadByte();
                PatternInfo pattern = new PatternInfo();
                pattern.Name = br.ReadString(); //name
                pattern.ShowName = br.ReadString(); //name_display(NEW);

                // Colours, font size, style, height and whitespace are single bytes, so each
                // ranges from 0 to 255.
                pattern.RedBackground = br.ReadByte();
                pattern.GreenBackground = br.ReadByte();
                pattern.BlueBackground = br.ReadByte();

                pattern.RedText = br.ReadByte();
                pattern.GreenText = br.ReadByte();
                pattern.BlueText = br.ReadByte();

                pattern.FontName = br.ReadString();
                pattern.FontSize = br.ReadByte();
                pattern.FontStyle = br.ReadByte();

                pattern.Height = br.ReadByte();
                pattern.WhiteSpace = br.ReadByte();
                int cubeGroupId = br.ReadInt();
                // A value of -1 on the wire means no cube group and becomes null.
                if (cubeGroupId == -1)
                {
                    pattern.CubeGroupId = null;
                }
                else
                {
                    pattern.CubeGroupId = cubeGroupId;
                }
                pattern.SplitItemName = br.ReadString();

                // Dictionary.Add throws ArgumentException on a duplicate key, which this
                // constructor does not catch.
                Patterns.Add(pattern.UniqueIdentifier, pattern);
            }

            // Same record layout as the loop above; only the marker and the target dictionary
            // differ.
            while(br.PeekByte() == 0xAB)
            {
                br.ReadByte();
                PatternInfo pattern = new PatternInfo();
                pattern.Name = br.ReadString(); //name
                pattern.ShowName = br.ReadString(); //name_display(NEW);

                pattern.RedBackground = br.ReadByte();
                pattern.GreenBackground = br.ReadByte();
                pattern.BlueBackground = br.ReadByte();

                pattern.RedText = br.ReadByte();
                pattern.GreenText = br.ReadByte();
                pattern.BlueText = br.ReadByte();

                pattern.FontName = br.ReadString();
                pattern.FontSize = br.ReadByte();
                pattern.FontStyle = br.ReadByte();

                pattern.Height = br.ReadByte();
                pattern.WhiteSpace = br.ReadByte();
                int cubeGroupId = br.ReadInt();
                if (cubeGroupId == -1)
                {
                    pattern.CubeGroupId = null;
                }
                else
                {
                    pattern.CubeGroupId = cubeGroupId;
                }
                pattern.SplitItemName = br.ReadString();

                CountryCodePatterns.Add(pattern.UniqueIdentifier, pattern);
            }
        }
    }
}
