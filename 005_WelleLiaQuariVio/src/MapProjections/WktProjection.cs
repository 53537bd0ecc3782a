/*
 * Projects through a ProjNet coordinate transformation built from well-known text. Geographic
 * coordinates are converted from the system described by the WKT embedded in MakeFromWkt into the
 * system passed to it, then scaled by a constant factor to form the projected plane. MakeFromWkt
 * must run before ToScreen or FromScreen, which use the transforms it stores.
 */
using System.Drawing;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace WelleLia.QuariVio.MapProjections
{
    public class WktProjection : Projection
    {
        private ICoordinateTransformation transformer;
        private MathTransform mathTransformInverted;

        /// <summary>
        /// The source system is parsed from the WKT held in this method and the target system from
        /// the argument.
        /// </summary>
        public void MakeFromWkt(string wkt)
        {
            var epsg4326 = @"
GEOGCS[""ED50"",
    DATUM[""European_Datum_1950"",
    SPHEROID[""International 1924"",6378388,297,AUTHORITY[""EPSG"",""7022""]],
    AUTHORITY[""EPSG"",""6230""]
    ],
    PRIMEM[""Greenwich"",0,AUTHORITY[""EPSG"",""8901""]],
    UNIT[""degree"",0.01745329251994328,AUTHORITY[""EPSG"",""9122""]],
    AUTHORITY[""EPSG"",""4326""]
]
            ";


            // Transform
            var ctfac = new CoordinateTransformationFactory();
            var csfac = new CoordinateSystemFactory();
            var source = csfac.CreateFromWkt(epsg4326);
            var target = csfac.CreateFromWkt(wkt);
            transformer = ctfac.CreateFromCoordinateSystems(source, target);

            //inverse transform
            // A second transform object is built and inverted in place for FromScreen, so the
            // forward transformer remains usable.
            mathTransformInverted = ctfac.CreateFromCoordinateSystems(source, target).MathTransform;
            mathTransformInverted.Invert();
        }


        public override PointF ToScreen(GeoPoint geoPoint)
        {
            var transformed = transformer.MathTransform.Transform(new double[] { geoPoint.Longitude, geoPoint.Latitude });
            // Longitude goes in as x and latitude as y, and the projected coordinates are
            // multiplied by the factor that FromScreen divides out.
            return new PointF((float)(transformed[0] * 0.00000007), (float)(transformed[1] * 0.00000007));
        }

        public override GeoPoint FromScreen(PointF point)
        {
            // Divides by the ToScreen factor and runs the inverted transform back to longitude and
            // latitude.
            var transformed = mathTransformInverted.Transform(new[] { point.X / 0.00000007, point.Y / 0.00000007 });
            return new GeoPoint((float)transformed[0], (float)transformed[1]);
        }
    }
}
