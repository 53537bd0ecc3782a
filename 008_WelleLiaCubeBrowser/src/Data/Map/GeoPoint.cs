/*
 * Holds a latitude and longitude in degrees and gives the great-circle distance between two points
 * in meters.
 */
using System;

namespace WelleLia.CubeBrowser.Data.Map
{
    [Serializable]
    public struct GeoPoint
    {
        public float Latitude;
        public float Longitude;

        /// <summary>
        /// Uses float.Equals, so two NaN coordinates compare equal here but not under the ==
        /// operator.
        /// </summary>
        public bool Equals(GeoPoint other)
        {
            return this.Latitude.Equals(other.Latitude) && this.Longitude.Equals(other.Longitude);
        }
        
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            return obj is GeoPoint point && this.Equals(point);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (this.Latitude.GetHashCode() * 397) ^ this.Longitude.GetHashCode();
            }
        }

        /// <summary>
        /// Takes longitude first and latitude second.
        /// </summary>
        public GeoPoint(float longitude, float latitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        /// <summary>
        /// Applies the spherical law of cosines with a 6371 km radius. The cosine is clamped to
        /// [-1, 1] so rounding cannot push Acos out of its domain and return NaN.
        /// </summary>
        public static float Distance(GeoPoint p1, GeoPoint p2)
        {
            float earthRadiusMeters = 6.371e6f;
            double toRadians = Math.PI / 180.0;

            return ((float)Math.Acos(Math.Max(-1.0, Math.Min(1.0, Math.Sin(p1.Latitude * toRadians) * Math.Sin(p2.Latitude * toRadians)
                + Math.Cos(p1.Latitude * toRadians) * Math.Cos(p2.Latitude * toRadians) * Math.Cos((p2.Longitude - p1.Longitude) * toRadians))))
                * earthRadiusMeters);
        }

        public static bool operator ==(GeoPoint x, GeoPoint y) => x.Latitude == y.Latitude && x.Longitude == y.Longitude;

        public static bool operator !=(GeoPoint x, GeoPoint y) => x.Latitude != y.Latitude || x.Longitude != y.Longitude;
    }
}
