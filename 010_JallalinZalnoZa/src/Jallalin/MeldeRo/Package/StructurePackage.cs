/*
 * Handles a cube's structure description in two modes chosen by a constructor flag. With the flag
 * set, the received bytes lose their first byte, the rest is LZMA-decompressed, a fixed leading
 * byte is put back, and the result is cached in a per-cube file under the application's Resources
 * folder; the lists stay empty. FromFile reads that cache back with the flag cleared, which parses
 * the tagged byte stream into measure fields, hierarchies with nested fields and members, split
 * fields with members, and two pattern lists. Each section starts with a list tag, and entries are
 * read for as long as the next byte peeks as the expected entry tag.
 */
using WelleLia.CubeBrowser.Datastructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Feedback;
using System.Windows.Forms;
using SevenZip.Compression.LZMA;

namespace Jallalin.MeldeRo.Package{
  class StructurePackage : CubePackage {

    /// <summary>
    /// List tags mark the start of a section; entry tags below mark each item inside one.
    /// </summary>
    const byte MEASUREFILED_LIST = 110;
    const byte HIERARCHY_LIST = 111;
    const byte SPLITFIELD_LIST = 112;
    const byte PATTERN_LIST = 115;
    const byte CC_PATTERN_LIST = 116;

    const byte HIERARCHY = 140;
    const byte FIELD = 150;
    const byte MEMBER = 155;
    const byte PATTERN = 170;
     
    public List<PackedField> Hierarchies = new List<PackedField>();
    public List<PackedField> SplitFields = new List<PackedField>();
    public List<PackedField> MeasureFields = new List<PackedField>();
    public List<PatternInfo> Patterns = new List<PatternInfo>();
    public List<PatternInfo> CounrtyCodePatterns = new List<PatternInfo>();

    public StructurePackage() {
    }

    /// <summary>
    /// Defaults to the caching mode, so a package built from received bytes is saved, not parsed.
    /// </summary>
    public StructurePackage(byte[] input)
      :this(input, true) {
     
    }

    public StructurePackage(byte[] input, bool saveFile) {
      if (saveFile) {
        
        // Skips input[0]; a one-byte input yields an empty array, and an empty input gives a
        // negative length, so the allocation throws.
        byte[] compRes = new byte[input.Length - 1];
        for(int i = 0; i < compRes.Length; i++) {
          compRes[i] = input[i+1];
        }
        byte[] newRes = SevenZipHelper.Decompress(compRes);
        input = new byte[newRes.Length + 1];
        // The decompressed payload gets a leading byte again so the cached file starts with one
        // byte that the parser at the file-type read skips.
        input[0] = 90;
        for (int i = 0; i < newRes.Length; i++) {
          input[i + 1] = newRes[i];
        }
        try {
          if(!Directory.Exists(Application.StartupPath+"\\Resources")) {
            Directory.CreateDirectory(Application.StartupPath + "\\Resources");
          }
          // Path depends on the active cube's id; FromFile must build the same path to read it
          // back.
          string fileName = Application.StartupPath + "\\Resources\\cs_" + UserLicense.Instance.ActiveCube.Id.ToString() + ".bin";

          if (File.Exists(fileName)) {
            FileAttributes fAtt = File.GetAttributes(fileName);
            // Clears only the read-only flag so WriteAllBytes can overwrite an existing cache
            // file.
            fAtt = fAtt & ~FileAttributes.ReadOnly;
            File.SetAttributes(fileName, fAtt);
            File.GetAccessControl(fileName);
          }
          File.WriteAllBytes(fileName, input);
        } catch(Exception ee) {
          ErrorCatcher.FeedBackException(ee, null, false);
          System.Windows.Forms.MessageBox.Show("You need write access to the folder where the application is installed to perform update.");
        }
        return;
      }
      ByteReader br = new ByteReader(input);
      br.ReadByte(); //file type
      // A type byte matching no tag is consumed and ignored, and the next byte is then read as a
      // type.
      while(br.CanRead) {
        byte type = br.ReadByte();
        if(type == MEASUREFILED_LIST) {
          // A section ends at the first byte that is not the expected entry tag; that byte becomes
          // the next section's type. Each entry is tag, uint id, then name string.
          while(br.PeekByte() == FIELD) {
            br.ReadByte(); //we know it's PACKEDFIELD
            uint id = br.ReadUInt();
            PackedField pField = new PackedField(br.ReadString(), id);
            this.MeasureFields.Add(pField);

          }
        }
        if(type == HIERARCHY_LIST) {
          // Nested as hierarchy, fields, members: e.g. 140,id,name,150,id,name,155,id,name,155,...
          // attaches both members to that field before the next 150 or 140.
          while(br.PeekByte() == HIERARCHY) {
            br.ReadByte(); //we know it's HIERARCHY
            uint id = br.ReadUInt();
            PackedField hierarchy = new PackedField(br.ReadString(), id);
            this.Hierarchies.Add(hierarchy);

            while(br.PeekByte() == FIELD) {
              br.ReadByte(); //we know it's field
              uint fieldId = br.ReadUInt();
              PackedField field = new PackedField(br.ReadString(), fieldId);
              hierarchy.SubFields.Add(field);

              while(br.PeekByte() == MEMBER) {
                br.ReadByte(); //we know it's member
                uint memberid = br.ReadUInt();
                PackedMember member = new PackedMember(br.ReadString(), memberid);
                field.Members.Add(member);
              }
            }
          }
        }
        if(type == SPLITFIELD_LIST) {

          while(br.PeekByte() == FIELD) {
            br.ReadByte(); //we know it's field
            uint fieldId = br.ReadUInt();
            PackedField field = new PackedField(br.ReadString(), fieldId);
            this.SplitFields.Add(field);

            // Split fields carry members directly, one level shallower than hierarchies.
            while(br.PeekByte() == MEMBER) {
              br.ReadByte(); //we know it's member
              uint memberid = br.ReadUInt();
              PackedMember member = new PackedMember(br.ReadString(), memberid);
              field.Members.Add(member);
            }
          }
        }
        if(type == PATTERN_LIST) {

          while(br.PeekByte() == PATTERN) {
            br.ReadByte(); //we know it's pattern 
            // Reads in fixed order: name, show name, background RGB, text RGB, font name, size and
            // style, then height and white space; the sender must use the same order.
            PatternInfo pattern = new PatternInfo();

            pattern.Name = br.ReadString();

            pattern.ShowName = br.ReadString();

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
          
            this.Patterns.Add(pattern);
          }
        }

        if(type == CC_PATTERN_LIST) {

          // Same entry layout as the pattern list above, but collected into CounrtyCodePatterns.
          while(br.PeekByte() == PATTERN) {
            br.ReadByte(); //we know it's pattern 
            PatternInfo pattern = new PatternInfo();

            pattern.Name = br.ReadString();

            pattern.ShowName = br.ReadString();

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

            this.CounrtyCodePatterns.Add(pattern);
          }
        }
      }
    }

    public static StructurePackage FromFile() {
      BinaryReader br = new BinaryReader(File.OpenRead(Application.StartupPath + "\\Resources\\cs_" + UserLicense.Instance.ActiveCube.Id.ToString() + ".bin"));
      // Passes the whole file with saving off, so it is parsed rather than rewritten.
      StructurePackage sp = new StructurePackage(br.ReadBytes((int)br.BaseStream.Length), false);
      br.Close();
      return sp;
    }
  }
}
