/*
 * Caches a level's raw member data and fills a split with its members. LoadInto first writes the
 * package bytes to the per-user cache. It then replaces the split's member list with every decoded
 * member whose license state is not Exclude, and marks the split as loaded.
 */
using System.IO;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;

namespace Jallalin.MeldeRo.Package
{
    /// <summary>
    /// StructureFragmentPackage lives in WelleLia.CubeBrowser, which cannot see SplitItem; loading a
    /// level's members (uint32 id + BinaryWriter string, repeated) happens here.
    /// </summary>
    static class StructureFragmentPackageExtensions
    {
        public static void LoadInto(this StructureFragmentPackage package, SplitItem split)
        {
            byte[] data = package.ToBytes();
            try
            {
                // SplitItem.LoadFromFile reads the cache from the user's own folder.
                var cachePath = Path.Combine(FilePath.UserData, "SystemFiles", UserLicense.Instance.Username, "Cache");
                Directory.CreateDirectory(cachePath);
                // As an example of the file name, cube 3 and level 7 give level_3_7.bin; a failed
                // write is ignored, so the members still load.
                File.WriteAllBytes(Path.Combine(cachePath, "level_" + package.CubeId + "_" + package.LevelId + ".bin"), data);
            }
            catch { }

            split.Members.Clear();
            BinaryReader br = new BinaryReader(new MemoryStream(data));
            // Each record is a uint32 id followed by a length-prefixed string; a truncated last
            // record makes the reader throw.
            while (br.BaseStream.Position < br.BaseStream.Length)
            {
                uint id = br.ReadUInt32();
                MemberField member = new MemberField(br.ReadString(), id);
                member.SplitField = split;
                UserLicense.Instance.SetFieldLicenseState(split, member);
                if (member.LicenseState != FieldLicenseState.Exclude)
                    split.Members.Add(member);
            }
            split.Members = split.Members;
            split.MemberLoadStatus = MemberLoadStatus.Loaded;
        }
    }
}
