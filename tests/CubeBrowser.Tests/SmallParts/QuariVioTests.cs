/*
 * Writes a tiny shapefile and dBase pair by hand and reads them back through Map.FromFile, and
 * checks that a WKT-built projection sends a point to the screen and back. The first test writes a
 * .shp with one polygon record and one point record, plus a .dbf with one Name column, and expects
 * both records to come back as Polygons named from the dBase rows in order. WriteBig supplies the
 * big-endian integers the shapefile format needs where BinaryWriter writes little-endian.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.QuariVio;
using WelleLia.QuariVio.MapProjections;

namespace CubeBrowser.Tests.SmallParts
{
    [TestClass]
    public class QuariVioTests
    {
        [TestMethod]
        public void MapFromFileReadsPolygonAndPointWithNames()
        {
            // FromFile takes the path without an extension, and both files share it; the finally
            // block deletes them even when an assertion fails.
            string basePath = Path.Combine(Path.GetTempPath(), "quarivio-" + Guid.NewGuid().ToString("N"));
            // A closed ring of x,y pairs: (0,0), (0,10), (10,10), (10,0), then (0,0) again, so
            // five points.
            double[] square = { 0, 0, 0, 10, 10, 10, 10, 0, 0, 0 };
            try
            {
                using (var w = new BinaryWriter(File.Create(basePath + ".shp")))
                {
                    // File header: file code 9994 big-endian, then five unused ints.
                    WriteBig(w, 9994);
                    w.Write(new byte[20]);
                    // File length in 16-bit words: the 100-byte header, 8 + 128 bytes for the
                    // polygon record and 8 + 20 for the point record, so 264 bytes or 132 words.
                    WriteBig(w, (100 + 8 + 128 + 8 + 20) / 2);
                    // Version and shape type are little-endian, unlike the fields before them;
                    // type 5 is polygon.
                    w.Write(1000);
                    w.Write(5);
                    // Bounding box xmin, ymin, xmax, ymax = 0, 0, 20, 10, which covers the square
                    // and the point (20,5), followed by zero z and m ranges.
                    foreach (double d in new double[] { 0, 0, 20, 10, 0, 0, 0, 0 }) w.Write(d);

                    // Record 1: number, then content length in words; 128 bytes = 4 type + 32 box
                    // + 4 part count + 4 point count + 4 part start + 5 × 16 point bytes.
                    WriteBig(w, 1);
                    WriteBig(w, 128 / 2);
                    w.Write(5);
                    foreach (double d in new double[] { 0, 0, 10, 10 }) w.Write(d);
                    // One part, five points, with the part starting at point index 0.
                    w.Write(1);
                    w.Write(5);
                    w.Write(0);
                    foreach (double d in square) w.Write(d);

                    // Record 2 is a point (type 1): 4 + 2 × 8 = 20 bytes = 10 words, x = 20 then y
                    // = 5.
                    WriteBig(w, 2);
                    WriteBig(w, 20 / 2);
                    w.Write(1);
                    w.Write(20.0);
                    w.Write(5.0);
                }

                using (var w = new BinaryWriter(File.Create(basePath + ".dbf")))
                {
                    // dBase III header: version byte 3, three zero date bytes, record count 2.
                    w.Write((byte)3);
                    w.Write(new byte[3]);
                    w.Write(2);
                    // Header length 65 = 32-byte header + one 32-byte field descriptor + the 0x0D
                    // terminator; record length 11 = deletion flag + 10-character field.
                    w.Write((short)(32 + 32 + 1));
                    w.Write((short)(1 + 10));
                    w.Write(new byte[20]);
                    // Field descriptor: name zero-padded to 11 bytes, type C, a 4-byte address,
                    // length 10, then 15 bytes of decimal count and reserved space.
                    w.Write(Encoding.ASCII.GetBytes("Name".PadRight(11, '\0')));
                    w.Write((byte)'C');
                    w.Write(0);
                    w.Write((byte)10);
                    w.Write(new byte[15]);
                    w.Write((byte)0x0D);
                    // Each record starts with a space flag followed by ten padded characters; the
                    // asserts expect the padding trimmed.
                    w.Write(Encoding.ASCII.GetBytes(" North     "));
                    w.Write(Encoding.ASCII.GetBytes(" South     "));
                    w.Write((byte)0x1A);
                }

                Map map = Map.FromFile(basePath);

                // The point record is also listed in Polygons, and names follow the dBase row
                // order.
                Assert.AreEqual(2, map.Polygons.Count);
                Assert.AreEqual("North", map.Polygons[0].Name);
                // Index 2 of the five returned points is the ring's third vertex, (10,10).
                GeoPoint[] path = map.Polygons[0].Paths[0].GetPath(4);
                Assert.AreEqual(5, path.Length);
                Assert.AreEqual(new GeoPoint(10, 10), path[2]);
                Assert.AreEqual("South", map.Polygons[1].Name);
                // The point's x goes to the first GeoPoint argument: (20, 5).
                Assert.AreEqual(new GeoPoint(20, 5), map.Polygons[1].Points[0].Point);
            }
            finally
            {
                File.Delete(basePath + ".shp");
                File.Delete(basePath + ".dbf");
            }
        }

        [TestMethod]
        public void WktProjectionRoundTrip()
        {
            var projection = new WktProjection
            {
                EnvelopeMin = new GeoPoint(-180, -90),
                EnvelopeMax = new GeoPoint(180, 90)
            };
            // Transverse Mercator, UTM zone 32N, with central meridian 9°.
            projection.MakeFromWkt(Utm32N);

            // (10, 60) lies one degree east of the central meridian; the screen point must leave
            // the origin, and the inverse with the same arguments must land within 0.001°.
            PointF screen = projection.TransformPointToScreen(new GeoPoint(10, 60), new PointF(0, 0), new Point(0, 0), 1000f);
            GeoPoint back = projection.TransformPointFromScreen(screen, new PointF(0, 0), new Point(0, 0), 1000f);

            Assert.AreNotEqual(new PointF(0, 0), screen);
            Assert.AreEqual(10, back.Longitude, 1e-3);
            Assert.AreEqual(60, back.Latitude, 1e-3);
        }

        /// <summary>
        /// BitConverter gives host byte order; reversing it yields big-endian on a little-endian
        /// host, as the file code, file length and record headers require.
        /// </summary>
        private static void WriteBig(BinaryWriter w, int value)
        {
            byte[] b = BitConverter.GetBytes(value);
            Array.Reverse(b);
            w.Write(b);
        }

        private const string Utm32N = @"PROJCS[""WGS 84 / UTM zone 32N"",
    GEOGCS[""WGS 84"",
        DATUM[""WGS_1984"", SPHEROID[""WGS 84"",6378137,298.257223563]],
        PRIMEM[""Greenwich"",0],
        UNIT[""degree"",0.0174532925199433]],
    PROJECTION[""Transverse_Mercator""],
    PARAMETER[""latitude_of_origin"",0],
    PARAMETER[""central_meridian"",9],
    PARAMETER[""scale_factor"",0.9996],
    PARAMETER[""false_easting"",500000],
    PARAMETER[""false_northing"",0],
    UNIT[""metre"",1]]";
    }
}
