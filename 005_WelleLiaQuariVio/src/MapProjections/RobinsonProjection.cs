/*
 * Implements the Robinson world projection by table lookup. Two 19-entry tables, one row per 5
 * degrees of latitude from 0 to 90, give a longitude scale and a vertical offset. ToScreen and
 * FromScreen interpolate linearly between neighbouring rows, in opposite directions. The envelope
 * covers the whole globe, ±180 longitude and ±90 latitude.
 */
using System;
using System.Drawing;

namespace WelleLia.QuariVio.MapProjections
{
    public class RobinsonProjection : Projection
    {
        /// <summary>
        /// plen scales longitude and pdfe gives the vertical offset for each row, both indexed by
        /// |latitude| / 5.
        /// </summary>
        private float[] plen = new float[19];
        private float[] pdfe = new float[19];

        public RobinsonProjection()
        {
            Guid = Guid.Empty;
            Name = "World (Robinson - default)";
            envelopeMax = new GeoPoint(180, 90);
            envelopeMin = new GeoPoint(-180, -90);

            plen[0] = 1f;
            plen[1] = .9986f;
            plen[2] = .9954f;
            plen[3] = .99f;
            plen[4] = .9822f;
            plen[5] = .973f;
            plen[6] = .96f;
            plen[7] = .9427f;
            plen[8] = .9216f;
            plen[9] = .8962f;
            plen[10] = .8679f;
            plen[11] = .835f;
            plen[12] = .7986f;
            plen[13] = .7597f;
            plen[14] = .7186f;
            plen[15] = .6732f;
            plen[16] = .6213f;
            plen[17] = .5722f;
            plen[18] = .5322f;

            pdfe[0] = 0f;
            pdfe[1] = .062f;
            pdfe[2] = .124f;
            pdfe[3] = .186f;
            pdfe[4] = .248f;
            pdfe[5] = .31f;
            pdfe[6] = .372f;
            pdfe[7] = .434f;
            pdfe[8] = .4958f;
            pdfe[9] = .5571f;
            pdfe[10] = .6176f;
            pdfe[11] = .6769f;
            pdfe[12] = .7346f;
            pdfe[13] = .7903f;
            pdfe[14] = .8435f;
            pdfe[15] = .8936f;
            pdfe[16] = .9394f;
            pdfe[17] = .9761f;
            pdfe[18] = 1f;
        }

        /// <summary>
        /// NaN in either coordinate maps to the origin. Example: latitude 47.5 and longitude 90
        /// give llen 9.5, rows 9 and 10 with d 0.5, a longitude scale of 0.88205 so X ≈ 0.441, and
        /// Y = 0.58735 × 0.5072 ≈ 0.298. Latitude ±90 uses row 18 alone.
        /// </summary>
        public override PointF ToScreen(GeoPoint geoPoint)
        {
            if (float.IsNaN(geoPoint.Latitude))
            {
                geoPoint = new GeoPoint(0, 0);
            }
            if (float.IsNaN(geoPoint.Longitude))
            {
                geoPoint = new GeoPoint(0, 0);
            }
            
            var llen = Math.Abs(Math.Min(Math.Max(geoPoint.Latitude,-90f), 90f)) / 5f;
            var ind = (int)Math.Floor(llen);
            var ind2 = (int)Math.Ceiling(llen);
            var d = llen - ind;
            var s = 1f;
            if (geoPoint.Latitude < 0) s = -1;

            return new PointF(
                geoPoint.Longitude / 180 * (((plen[ind] * (1 - d)) + (plen[ind2] * (d)))),
                (((pdfe[ind] * (1 - d)) + (pdfe[ind2] * (d))) * s * 0.5072f));
        }

        /// <summary>
        /// Y is turned back into a table value, the first row above it fixes the interval, and
        /// latitude is (row + fraction) × 5 with the sign of Y; longitude divides X by the
        /// interpolated scale. For example, Y ≈ 0.298 gives about 0.587, which lies between rows 9
        /// and 10 at fraction 0.5, so latitude 47.5. A value above the top row matches no row,
        /// which leaves row 0, and latitude is then set to the envelope's top or bottom.
        /// </summary>
        public override GeoPoint FromScreen(PointF point)
        {
            var ind = 0;
            var ind2 = 0;
            var s = point.Y < 0 ? -1 : 1;
            var dfi = point.Y / (s * 0.5072f);

            for (var i = 0; i < this.pdfe.Length; i++)
            {
                if (dfi < pdfe[i])
                {
                    ind = i - 1;
                    ind2 = i;
                    break;
                }
            }

            var d = pdfe[ind] - pdfe[ind2] == 0f ? 0f : ((dfi - pdfe[ind]) / (pdfe[ind2] - pdfe[ind]));
            var fi = d + ind;
            var ladum = 180f * point.X / ((plen[ind] * (1 - d)) + (plen[ind2] * (d)));
            var fidum = fi * 5f * s;

            if (dfi > pdfe[pdfe.Length - 1])
                fidum = s * EnvelopeMax.Latitude;

            return new GeoPoint(ladum, fidum);
        }
    }
}
