/*
 * Decodes the server's version reply in a fixed order. Validation bytes and version numbers come
 * first. Then, inside a try, come the cube version ticks, days left, the license validation and
 * texts, three counted lists of files to sync, and an optional block of system messages. A failure
 * partway through stops parsing silently and leaves the remaining properties at their defaults.
 * FilesSync, MandatoryFilesSync and CompressedFilesSync can therefore be null, while
 * SystemMessages is always a list.
 */
using System;
using System.Collections.Generic;
using Jallalin.MeldeRo.Package;

namespace WelleLia.CubeBrowser.Package
{
    public class VersionUpdatePackage : CubePackage
    {
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Revision { get; set; }

        public DateTime CubeVersion { get; set; }
        [Obsolete("ApplicationVersionValidation property is obsolete as the application self-update feature is decommissioned")]
        public VersionValidation ApplicationVersionValidation { get; set; }
        public VersionValidation StructureVersionValidation { get; set; }

        public VersionValidation LicenseVersionValidation { get; set; }
        public VersionValidation CubeVersionValidation { get; set; }
        public string LicenseAgreement { get; set; }

        public string AboutText { get; set; }

        public int DaysLeftPassExpiration { get; set; }

        public Dictionary<string, byte[]> FilesSync { get; set; }

        private readonly List<SystemMessage> _systemMessages = new List<SystemMessage>();
        public List<SystemMessage> SystemMessages => _systemMessages;

        public List<string> MandatoryFilesSync { get; set; }

        public List<string> CompressedFilesSync { get; set; }

        public VersionUpdatePackage(byte[] input) : base()
        {
            var b = new ByteReader(input);
            b.ReadByte();
            // The obsolete validation byte is still read so that the fields after it stay aligned.
            ApplicationVersionValidation = (VersionValidation)b.ReadByte();
            StructureVersionValidation = (VersionValidation)b.ReadByte();
            Major = b.ReadInt();
            Minor = b.ReadInt();
            Revision = b.ReadInt();
            try
            {
                CubeVersion = new DateTime(b.ReadLong());
                DaysLeftPassExpiration = b.ReadInt();
                LicenseVersionValidation = (VersionValidation)b.ReadByte();
                LicenseAgreement = b.ReadString();
                AboutText = b.ReadString();
                FilesSync = new Dictionary<string, byte[]>();
                var no = b.ReadInt();
                // Each file entry is a name, a byte count and that many bytes. A repeated name
                // makes Add throw, which ends parsing here.
                for (int k = 0; k < no; k++)
                {
                    var fileName = b.ReadString();
                    var length = b.ReadInt();
                    var bytes = b.ReadBytes(length);
                    FilesSync.Add(fileName, bytes);
                }

                MandatoryFilesSync = new List<string>();
                no = b.ReadInt();
                for (var k = 0; k < no; k++)
                {
                    MandatoryFilesSync.Add(b.ReadString());
                }

                CompressedFilesSync = new List<string>();
                no = b.ReadInt();
                for (var k = 0; k < no; k++)
                {
                    CompressedFilesSync.Add(b.ReadString());
                }

                // System messages are read only after a 0x5D byte. Each one then starts with 0x96,
                // followed by three ints and the text, e.g. 2, 5 and 1 become version 2.5.1.
                if (b.ReadByte() == 0x5D)
                {
                    while (b.PeekByte() == 0x96)
                    {
                        b.ReadByte();
                        var major = b.ReadInt();
                        var minor = b.ReadInt();
                        var revision = b.ReadInt();
                        var version = major + "." + minor + "." + revision;
                        var content = b.ReadString();
                        _systemMessages.Add(new SystemMessage(version, content));
                    }
                }

            }
            catch
            {
                //do nothing
            }
        }
    }
}
