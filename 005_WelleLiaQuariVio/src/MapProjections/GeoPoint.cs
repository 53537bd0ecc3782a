/*
 * A latitude/longitude pair in degrees with great-circle distance and exact equality.
 */
using System;

namespace WelleLia.QuariVio.MapProjections
{
    [Serializable]
    public struct GeoPoint
    {
        public float Latitude;
        public float Longitude;

        /// <summary>
        /// Longitude comes first, matching x before y.
        /// </summary>
        public GeoPoint(float longitude, float latitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public static float Distance(GeoPoint p1, GeoPoint p2)
        {
            float earthRadius = 6371e3f; // meters

            // Spherical law of cosines on a 6371 km sphere; the cosine is clamped to [-1,1] so
            // rounding can't push Acos to NaN for equal or antipodal points.
            return (float)(Math.Acos(Math.Min(1.0, Math.Max(-1.0,
                Math.Sin(p1.Latitude * Math.PI / 180) * Math.Sin(p2.Latitude * Math.PI / 180) +
                Math.Cos(p1.Latitude * Math.PI / 180) * Math.Cos(p2.Latitude * Math.PI / 180) * Math.Cos((p2.Longitude - p1.Longitude) * Math.PI / 180)))) * earthRadius);
        }

        /// <summary>
        /// Compares floats exactly, with no tolerance.
        /// </summary>
        public static bool operator ==(GeoPoint x, GeoPoint y)
        {
            return x.Latitude == y.Latitude && x.Longitude == y.Longitude;
        }

        public static bool operator !=(GeoPoint x, GeoPoint y)
        {
            return x.Latitude != y.Latitude || x.Longitude != y.Longitude;
        }
    }
}
