/*
 * Stores one ring or line as five detail levels. SetPath keeps the full points at level 4,
 * computes the bounding box, corner points and center, then builds coarser levels 0 to 3 with
 * createLod. GetPath returns a level clamped to that range.
 */
using System;
using System.Drawing;
using WelleLia.QuariVio.MapProjections;

namespace WelleLia.QuariVio.ShapeFile
{
    public class MapPolygon
    {
        private GeoPoint[][] path { get; set; }
        public MapPolygonType Type { get; set; }
        public PointF CenterPoint { get; set; }
        public RectangleF BoundingBox { get; set; }

        /// <summary>
        /// Points making up the bounding polygon 
        /// </summary>
        public GeoPoint[] BoundingPoints { get; set; }

        /// <summary>
        /// Keeps a point when the path turns by more than 45 degrees there, or when it lies farther
        /// than 2/2^lod in summed longitude and latitude distance from the last kept point: 2 at
        /// level 0, 0.25 at level 3. The start value (1000,1000) makes the first point pass the
        /// distance test for degree coordinates.
        /// </summary>
        private void createLod(int lod, GeoPoint[] path)
        {
            GeoPoint p = new GeoPoint(1000, 1000);
            System.Collections.Generic.List<GeoPoint> points = new System.Collections.Generic.List<GeoPoint>();
            // Select points to keep in this lod poly
            for (int i = 0; i < path.Length; i++)
            {
                bool keep = false;
                if (i + 1 < path.Length && i - 1 >= 0)
                {
                    double a1 = Math.Atan2(path[i].Latitude - path[i - 1].Latitude, path[i].Longitude - path[i - 1].Longitude);
                    double a2 = Math.Atan2(path[i + 1].Latitude - path[i].Latitude, path[i + 1].Longitude - path[i].Longitude);
                    double dif = Math.Abs(a1 - a2);
                    // Folds the angle into 0..π; headings of 170° and -170° differ by 340°, which
                    // becomes 20°, not a sharp turn.
                    if (dif > Math.PI) dif = 2 * Math.PI - dif;
                    // Keep sharp turns
                    if (dif > Math.PI / 4) keep = true;
                }
                if (Math.Abs(path[i].Longitude - p.Longitude) + Math.Abs(path[i].Latitude - p.Latitude) > 2d / Math.Pow(2, lod))
                    keep = true;
                if (keep)
                {
                    points.Add(path[i]);
                    p = path[i];
                }
            }
            // Non-line shapes get their first point appended to close the ring; this needs a
            // non-empty path.
            if (Type != MapPolygonType.Line) points.Add(path[0]);
            this.path[lod] = points.ToArray();
        }

        public void SetPath(GeoPoint[] path)
        {
            this.path = new GeoPoint[5][];
            this.path[4] = path;

            // Calculate the display bounds information
            float minX = +1000, minY = +1000;
            float maxX = -1000, maxY = -1000;
            for (int i = 0; i < path.Length; i++)
            {
                minX = Math.Min(minX, path[i].Longitude);
                minY = Math.Min(minY, path[i].Latitude);
                maxX = Math.Max(maxX, path[i].Longitude);
                maxY = Math.Max(maxY, path[i].Latitude);
            }
            BoundingBox = new RectangleF(minX, minY, maxX - minX, maxY - minY);
            BoundingPoints = new[]
                {
                    new GeoPoint(minX, minY), new GeoPoint(minX, maxY),
                    new GeoPoint(maxX, maxY), new GeoPoint(maxX, minY),
                };
            CenterPoint = new PointF((minX + maxX) / 2, (minY + maxY) / 2);

            // Create the lods
            createLod(0, path);
            createLod(1, path);
            createLod(2, path);
            createLod(3, path);
        }

        public GeoPoint[] GetPath(int lod)
        {
            // Level 7 returns the full path at index 4; -1 returns the coarsest, index 0.
            lod = Math.Max(lod, 0);
            lod = Math.Min(lod, path.Length-1);
            return path[lod];
        }
    }
}
