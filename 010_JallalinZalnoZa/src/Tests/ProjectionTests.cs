/*
 * Round-trip tests for the Robinson projection. A screen point converted to geographic coordinates
 * and back must land on the same whole pixel, and a geographic point converted to screen and back
 * must match exactly.
 */
using System.Drawing;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.QuariVio.MapProjections;

namespace Jallalin.ZalnoZa.Tests {
    [TestClass]
    public class ProjectionTests {
        [TestMethod]
        public void TestRobinson() {
            RobinsonProjection projection = new RobinsonProjection();
            testScreenPoint(projection, new Point(30, 30));
            testGeoPoint(projection, new GeoPoint(80f, 80f));
        }

        private void testScreenPoint(IMapProjection proj, Point p) {
            // Both directions use the same zero offsets and a factor of 100, so any mismatch comes
            // from the transforms alone.
            GeoPoint geo = proj.TransformPointFromScreen(p, new PointF(0f, 0f), new Point(0, 0), 100f);
            PointF screen = proj.TransformPointToScreen(geo, new PointF(0f, 0f), new Point(0, 0), 100f);
            // The int casts truncate, so a result of 29.999 fails against 30.
            Assert.AreEqual<int>(p.X, (int)screen.X);
            Assert.AreEqual<int>(p.Y, (int)screen.Y);
        }

        private void testGeoPoint(IMapProjection proj, GeoPoint p) {
            PointF screen = proj.TransformPointToScreen(p, new PointF(0f, 0f), new Point(0, 0), 100f);
            GeoPoint geo = proj.TransformPointFromScreen(screen, new PointF(0f, 0f), new Point(0, 0), 100f);
            Assert.AreEqual<float>(p.Longitude, geo.Longitude);
            Assert.AreEqual<float>(p.Latitude, geo.Latitude);
        }
    }
}
