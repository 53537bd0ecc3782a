/*
 * Builds server messages byte by byte with the private Writer and checks that the client's readers
 * take them apart. The messages use little-endian numbers and UTF-16 strings ended by 0x03. The
 * tests cover LZMA decoding through SevenZipHelper and a structure fragment that is decoded and
 * written to the cache. They also cover a version update whose trailing sections are optional, and
 * a string whose characters contain the end byte. Compress produces the LZMA alone form that the
 * decoders read.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SevenZip.Compression.LZMA;
using SharpCompress.Compressors.LZMA;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;

namespace CubeBrowser.Tests.Connection
{
    /// <summary>
    /// The server replies 008 reads, from bytes written here in the wire layout.
    /// </summary>
    [TestClass]
    public class PackageTests
    {
        // LZMA "alone" layout: 5 property bytes, 8-byte little-endian size (-1: unknown, the
        // stream then ends with an end marker), then the stream.
        private static byte[] Compress(byte[] data, bool knownSize)
        {
            using (var body = new MemoryStream())
            {
                byte[] properties;
                // The flag asks for an end marker exactly when the size will be written as
                // unknown. Disposing the stream at the end of the using block flushes the encoder,
                // so body is complete before it is copied.
                using (var lzma = new LzmaStream(new LzmaEncoderProperties(!knownSize), false, body))
                {
                    lzma.Write(data, 0, data.Length);
                    properties = lzma.Properties;
                }
                var result = new MemoryStream();
                result.Write(properties, 0, 5);
                // BitConverter writes in machine byte order, which is little-endian on the usual
                // platforms, matching the eight-byte size field of the header.
                result.Write(BitConverter.GetBytes(knownSize ? (long)data.Length : -1L), 0, 8);
                var stream = body.ToArray();
                result.Write(stream, 0, stream.Length);
                return result.ToArray();
            }
        }

        [TestMethod]
        public void SevenZipHelperDecodesAStreamOfUnknownSize()
        {
            // The long runs of x and y give the encoder something to compress, and the distinct
            // words between them check that order survives decoding.
            var data = Encoding.UTF8.GetBytes(string.Join(",", new string('x', 500), "Norway", "Denmark", new string('y', 300)));
            CollectionAssert.AreEqual(data, SevenZipHelper.Decompress(Compress(data, false)));
        }

        [TestMethod]
        public void StructureFragmentIsDecodedAndCachedWhereSplitItemReadsIt()
        {
            // Level body as SplitItem reads it: uint id, then a BinaryWriter string, repeated.
            var level = new MemoryStream();
            // leaveOpen keeps the level stream open after the writer is disposed; disposing
            // flushes both entries into it.
            using (var w = new BinaryWriter(level, Encoding.UTF8, true))
            {
                // BinaryWriter prefixes each string with its UTF-8 byte length, a different string
                // form from the wire Text used elsewhere.
                w.Write(11u); w.Write("Norway");
                w.Write(12u); w.Write("Denmark");
            }
            var body = level.ToArray();
            var writer = new Writer();
            // The head is a type byte, the cube id as an int and the level id as a uint, followed
            // by the compressed body with its size known. Write(byte[]) adds no length prefix, so
            // the body is the rest of the message.
            writer.Write((byte)0x62);
            writer.Write(3);
            writer.Write(4711u);
            writer.Write(Compress(body, true));

            var package = new StructureFragmentPackage(writer.GetBytes());

            Assert.AreEqual(3, package.CubeId);
            Assert.AreEqual(4711u, package.LevelId);
            CollectionAssert.AreEqual(body, package.ToBytes());
            // The cache file name combines cube id 3 and level id 4711; the finally block deletes
            // it, so a later run finds no leftover file.
            var cacheFile = Path.Combine(FilePath.UserData, "Cache", "level_3_4711.bin");
            try
            {
                CollectionAssert.AreEqual(body, FileExtensions.ReadAllBytes(cacheFile));
            }
            finally
            {
                File.Delete(cacheFile);
            }
        }

        [TestMethod]
        public void VersionUpdateCarriesValidationsFilesAndNotices()
        {
            var w = new Writer();
            // Fields follow in the order the package reads them: tag, two validation bytes (the
            // second read as the structure validation), then major, minor and revision as ints,
            // the cube version as DateTime ticks, the days left, the license validation byte and
            // two texts.
            w.Write(CubePackage.VersionUpdateTag);
            w.Write((byte)VersionValidation.Valid);
            w.Write((byte)VersionValidation.UpdateRequired);
            w.Write(2); w.Write(5); w.Write(1);
            w.Write(new DateTime(2024, 3, 1).Ticks);
            w.Write(12);
            w.Write((byte)VersionValidation.UpdateAvailable);
            w.Text("Licence text");
            w.Text("About text");
            // A file section is a count, then for each file a name, an int byte length and the raw
            // bytes; the mandatory list is a count and names, and the compressed files section is
            // an empty count.
            w.Write(1); w.Text("help.pdf"); w.Write(3); w.Write(new byte[] { 1, 2, 3 });
            w.Write(1); w.Text("help.pdf");
            w.Write(0);
            w.Write((byte)0x5D);
            // The system message carries its own version as three ints, read back as 2.5.1, before
            // its text.
            w.Write((byte)0x96); w.Write(2); w.Write(5); w.Write(1); w.Text("Maintenance tonight");
            var bytes = w.GetBytes();

            var package = (VersionUpdatePackage)CubePackage.FromBytes(bytes);

            Assert.AreEqual(VersionValidation.UpdateRequired, package.StructureVersionValidation);
            Assert.AreEqual("2.5.1", package.Major + "." + package.Minor + "." + package.Revision);
            Assert.AreEqual(new DateTime(2024, 3, 1), package.CubeVersion);
            Assert.AreEqual(12, package.DaysLeftPassExpiration);
            Assert.AreEqual(VersionValidation.UpdateAvailable, package.LicenseVersionValidation);
            Assert.AreEqual("Licence text", package.LicenseAgreement);
            Assert.AreEqual("About text", package.AboutText);
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, package.FilesSync["help.pdf"]);
            CollectionAssert.AreEqual(new[] { "help.pdf" }, package.MandatoryFilesSync);
            Assert.AreEqual(0, package.CompressedFilesSync.Count);
            Assert.AreEqual(1, package.SystemMessages.Count);
            Assert.AreEqual("2.5.1", package.SystemMessages[0].Version);
            Assert.AreEqual("Maintenance tonight", package.SystemMessages[0].Text);

            // Only the head is required: a reply cut after the revision still parses.
            var head = new byte[1 + 2 + 12];
            // The tag byte, two validation bytes and three four-byte ints give 1 + 2 + 12 = 15
            // bytes, ending just after the revision.
            Array.Copy(bytes, head, head.Length);
            var shortPackage = new VersionUpdatePackage(head);
            Assert.AreEqual(VersionValidation.UpdateRequired, shortPackage.StructureVersionValidation);
            Assert.AreEqual(1, shortPackage.Revision);
            Assert.IsNull(shortPackage.LicenseAgreement);
            Assert.AreEqual(0, shortPackage.SystemMessages.Count);
        }

        [TestMethod]
        public void StringWithTheEndByteInsideACharacterIsReadWhole()
        {
            // Each Greek letter is sent with 0x03 as its second byte.
            var w = new Writer();
            // UTF-16 little-endian puts the high byte second, and these letters all lie in the
            // U+03xx block, so every second byte equals the 0x03 terminator.
            w.Text("Αθήνα");
            w.Write(7);
            var reader = new Jallalin.MeldeRo.Package.ByteReader(w.GetBytes());
            Assert.AreEqual("Αθήνα", reader.ReadString());
            // Reading the int after the string confirms that the reader stopped exactly after the
            // terminator, having read in two-byte units.
            Assert.AreEqual(7, reader.ReadInt());
        }
    
        // The server's wire format: little-endian numbers, strings as UTF-16 ended by 0x03.
        private sealed class Writer : BinaryWriter
        {
            public Writer() : base(new MemoryStream()) { }
            /// <summary>
            /// Write(byte[]) writes the raw UTF-16 bytes with no length prefix; only the trailing
            /// 0x03 marks the end.
            /// </summary>
            public void Text(string value) { Write(Encoding.Unicode.GetBytes(value)); Write((byte)0x03); }
            /// <summary>
            /// Flush runs before ToArray, so nothing still buffered in the writer is missing from
            /// the copy.
            /// </summary>
            public byte[] GetBytes() { Flush(); return ((MemoryStream)BaseStream).ToArray(); }
        }
    }
}
