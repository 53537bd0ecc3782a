/*
 * Implements the shared screen mapping for map projections on top of two abstract conversions,
 * ToScreen and FromScreen, which a subclass supplies between geographic coordinates and a
 * projected plane. Geographic input is clamped into the envelope, projected, shifted by a
 * projected center point, multiplied by a scale and flipped vertically around a screen center; the
 * reverse path undoes these steps. Polygon paths are fetched at a detail level, clipped against
 * the envelope with a boundary point inserted at each crossing, and projected point by point.
 * CenterPoint and ResetScale derive a starting view from the envelope alone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WelleLia.QuariVio.ShapeFile;

namespace WelleLia.QuariVio.MapProjections
{
    public abstract class Projection : IMapProjection
    {
        /// <summary>
        /// Geographic bounds set by subclasses and read by every clamp, containment test, clip and
        /// center calculation. The clamps assume min is not above max on each axis, since otherwise
        /// Math.Max(Math.Min(v, max), min) always yields min.
        /// </summary>
        protected GeoPoint envelopeMax;
        protected GeoPoint envelopeMin;

        public Guid Guid { get; set; }
        public string Name { get; set; }

        public GeoPoint EnvelopeMax
        {
            get { return envelopeMax; }
            set { envelopeMax = value; }
        }

        public GeoPoint EnvelopeMin
        {
            get { return envelopeMin; }
            set { envelopeMin = value; }
        }

        public abstract PointF ToScreen(GeoPoint geoPoint);
        public abstract GeoPoint FromScreen(PointF point);

        /// <summary>
        /// Clamping happens before projecting, so out-of-range input lands on the border.
        /// centerPoint is in projected units, as returned by CenterPoint, and Y is negated because
        /// screen Y grows downward: projected (0.5, 0.2) with center (0, 0), scale 100 and screen
        /// center (400, 300) gives (450, 280).
        /// </summary>
        public PointF TransformPointToScreen(GeoPoint geoPoint, PointF centerPoint, Point centerScreen, float scale)
        {
            var clippedLongitude = Math.Max(Math.Min(geoPoint.Longitude, EnvelopeMax.Longitude), EnvelopeMin.Longitude);
            var clippedLatitude = Math.Max(Math.Min(geoPoint.Latitude, EnvelopeMax.Latitude), EnvelopeMin.Latitude);
            var inputPoint = new GeoPoint(clippedLongitude, clippedLatitude);
            var projectedPoint = ToScreen(inputPoint);

            return new PointF((projectedPoint.X - centerPoint.X)*scale + centerScreen.X, -(projectedPoint.Y - centerPoint.Y)*scale + centerScreen.Y);
        }

        public GeoPoint TransformPointFromScreen(Point point, PointF centerPoint, Point centerScreen, float scale)
        {
            return TransformPointFromScreen(new PointF(point.X, point.Y), centerPoint, centerScreen, scale);
        }

        /// <summary>
        /// Undoes TransformPointToScreen, so (450, 280) with center (0, 0), scale 100 and screen
        /// center (400, 300) gives projected (0.5, 0.2). That guess is clamped to [-1, 1] on both
        /// axes before FromScreen, and the geographic result is clamped into the envelope, so
        /// positions off the map resolve to a border point.
        /// </summary>
        public GeoPoint TransformPointFromScreen(PointF point, PointF centerPoint, Point centerScreen, float scale)
        {
            var transformedXGuess = (point.X - centerScreen.X)/scale + centerPoint.X;
            var transformedYGuess = -1*((point.Y - centerScreen.Y)/scale) + centerPoint.Y;

            var geoPoint = FromScreen(new PointF(Math.Max(Math.Min(transformedXGuess, 1f), -1f), Math.Max(Math.Min(transformedYGuess, 1f), -1f)));
            geoPoint.Longitude = Math.Max(Math.Min(geoPoint.Longitude, EnvelopeMax.Longitude), EnvelopeMin.Longitude);
            geoPoint.Latitude = Math.Max(Math.Min(geoPoint.Latitude, EnvelopeMax.Latitude), EnvelopeMin.Latitude);
            return geoPoint;
        }

        /// <summary>
        /// Pixel bounding box of the clipped level-0 path, widened by one pixel on each side.
        /// Coordinates are truncated to int first, so points spanning x 10.7 to 20.2 give X 9 and
        /// width 20 - 10 + 2 = 12.
        /// </summary>
        public Rectangle GetTransformedBondingPoints(MapPolygon polygon, PointF centerPoint, Point centerScreen, float scale)
        {
            var onScreenPoints = GetTransformedPath(polygon, 0, centerPoint, centerScreen, scale);

            var minX = float.MaxValue;
            var maxX = float.MinValue;
            var minY = float.MaxValue;
            var maxY = float.MinValue;

            foreach (var point in onScreenPoints)
            {
                minX = Math.Min(point.X, minX);
                maxX = Math.Max(point.X, maxX);
                minY = Math.Min(point.Y, minY);
                maxY = Math.Max(point.Y, maxY);
            }

            return new Rectangle((int) minX - 1, (int) minY - 1, (int) maxX - (int) minX + 2, (int) maxY - (int) minY + 2);
        }

        public PointF[] GetTransformedPath(MapPolygon polygon, int lod, PointF centerPoint, Point centerScreen, float scale)
        {
            var path = polygon.GetPath(lod);
            return TransformPoints(path, true, centerPoint, centerScreen, scale);
        }

        /// <summary>
        /// Starts at the requested level and steps down one level at a time while the path has more
        /// than maxPoints points. The loop never tries level 0, so the result can still exceed
        /// maxPoints. Example: lod 3 with 500 points, level 2 with 80 points and maxPoints 100 uses
        /// level 2.
        /// </summary>
        public PointF[] GetTransformedPath(MapPolygon polygon, int lod, int maxPoints, PointF centerPoint, Point centerScreen, float scale)
        {
            var path = polygon.GetPath(lod);

            for (var i = lod - 1; i > 0 && path.Length > maxPoints; --i)
                path = polygon.GetPath(i);
            
            return TransformPoints(path, true, centerPoint, centerScreen, scale);
        }

        public PointF GetTransformedPoint(MapPosPoint point, PointF centerPoint, Point centerScreen, float scale)
        {
            return TransformPointToScreen(point.Point, centerPoint, centerScreen, scale);
        }

        /// <summary>
        /// Inclusive test, so a point exactly on a border counts as inside; TransformPoints uses it
        /// to detect each crossing.
        /// </summary>
        public bool ProjectionContainsPoint(GeoPoint geoPoint)
        {
            if (geoPoint.Longitude < EnvelopeMin.Longitude || geoPoint.Longitude > EnvelopeMax.Longitude)
            {
                return false;
            }

            if (geoPoint.Latitude < EnvelopeMin.Latitude || geoPoint.Latitude > EnvelopeMax.Latitude)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Projects the geographic midpoint of the envelope, giving the centerPoint that the
        /// transform methods expect. With a ±180/±90 envelope this is the projection of (0, 0).
        /// </summary>
        public PointF CenterPoint()
        {
            var centerLocation = new GeoPoint((EnvelopeMin.Longitude + EnvelopeMax.Longitude)/2f, (EnvelopeMin.Latitude + EnvelopeMax.Latitude)/2f);

            var clippedLongitude = Math.Max(Math.Min(centerLocation.Longitude, EnvelopeMax.Longitude), EnvelopeMin.Longitude);
            var clippedLatitude = Math.Max(Math.Min(centerLocation.Latitude, EnvelopeMax.Latitude), EnvelopeMin.Latitude);
            var inputPoint = new GeoPoint(clippedLongitude, clippedLatitude);
            
            return ToScreen(inputPoint);
        }

        /// <summary>
        /// Searches upward in 0.1 steps from 0.3 for the largest factor at which all four envelope
        /// corners still land inside pDisplayBounds. The corners are projected around the envelope
        /// center with a scale of factor × display width, and the factor itself is returned, not
        /// the pixel scale. Example: if the corners fit at 0.3, 0.4 and 0.5 but not at 0.6, the
        /// result is 0.5. If nothing fits even at 0.3 the result is about 0.2, and if everything
        /// fits the loop ends at about 4.
        /// </summary>
        public float ResetScale(Point pCenterScreen, Rectangle pDisplayBounds)
        {
            var pan = CenterPoint();

            var step = 0.1f;
            var testScale = 0.3f;
            while (testScale < 4f)
            {
                var testpoint1 = TransformPointToScreen(new GeoPoint(EnvelopeMin.Longitude, EnvelopeMin.Latitude), pan, pCenterScreen, testScale * pDisplayBounds.Width);
                var testpoint2 = TransformPointToScreen(new GeoPoint(EnvelopeMin.Longitude, EnvelopeMax.Latitude), pan, pCenterScreen, testScale * pDisplayBounds.Width);
                var testpoint3 = TransformPointToScreen(new GeoPoint(EnvelopeMax.Longitude, EnvelopeMin.Latitude), pan, pCenterScreen, testScale * pDisplayBounds.Width);
                var testpoint4 = TransformPointToScreen(new GeoPoint(EnvelopeMax.Longitude, EnvelopeMax.Latitude), pan, pCenterScreen, testScale * pDisplayBounds.Width);

                // Corners are rounded up with Math.Ceiling before the test, and Rectangle.Contains
                // excludes the right and bottom edges.
                if (!pDisplayBounds.Contains((int) Math.Ceiling(testpoint1.X), (int) Math.Ceiling(testpoint1.Y)) ||
                    !pDisplayBounds.Contains((int) Math.Ceiling(testpoint2.X), (int) Math.Ceiling(testpoint2.Y)) || !pDisplayBounds.Contains((int) Math.Ceiling(testpoint3.X), (int) Math.Ceiling(testpoint3.Y)) ||
                    !pDisplayBounds.Contains((int) Math.Ceiling(testpoint4.X), (int) Math.Ceiling(testpoint4.Y)))
                {
                    // Steps back to the last factor that fit before leaving the loop.
                    testScale -= step;
                    break;
                }

                testScale += step;
            }

            return testScale;
        }

        /// <summary>
        /// Builds the projected path. With clip on, points outside the envelope are dropped and an
        /// intersection point is inserted at each border crossing. From the second crossing on, the
        /// stretch between the previous inserted crossing and the new one is first filled with
        /// points interpolated in geographic space, so that edge bends with the projection rather
        /// than becoming one straight screen segment. With clip off every point is projected as is.
        /// </summary>
        private PointF[] TransformPoints(GeoPoint[] geoPath, bool clip, PointF centerPoint, Point centerScreen, float scale)
        {
            var clippedPointsF = new List<PointF>();

            // Starts true so that a first point lying outside (i == 0) is not treated as a
            // crossing from a nonexistent previous point.
            var wasContained = true;
            // Previous input point, used as the other end of the segment tested for a crossing.
            GeoPoint lastPoint=new GeoPoint();
            // Last inserted crossing, where each gap fill starts; it only matters once didClip is
            // set.
            GeoPoint lastAddedPoint=new GeoPoint();
            var didClip = false;

            for (int i = 0; i < geoPath.Length; i++)
            {
                var geoPoint = geoPath[i];

                if (clip)
                {
                    var pointIsContained = ProjectionContainsPoint(geoPoint);

                    if (pointIsContained)
                    {
                        if (!wasContained)
                        {
                            // Entering the envelope: the crossing lies on the segment from the
                            // outside previous point to this point and is emitted before the point
                            // itself.
                            var intersectionPoint = getIntersectionPoint(lastPoint, geoPoint);

                            if (didClip)
                            {
                                // The step count is the straight geographic distance in degrees,
                                // truncated. From (-180, 10) to (-180, 13.4) gives 3 and adds
                                // points at fractions 1/3 and 2/3, while a distance under 2 adds
                                // none.
                                var interpolationCount1 = (int)(Math.Sqrt(Math.Pow(intersectionPoint.Longitude - lastAddedPoint.Longitude, 2) + Math.Pow(intersectionPoint.Latitude - lastAddedPoint.Latitude, 2)) / 1);
                                for (var s = 1; s < interpolationCount1; s++)
                                {
                                    var fraction = (float)s / interpolationCount1;
                                    clippedPointsF.Add(TransformPointToScreen(new GeoPoint(lastAddedPoint.Longitude * (1 - fraction) + intersectionPoint.Longitude * fraction, lastAddedPoint.Latitude * (1 - fraction) + intersectionPoint.Latitude * fraction), centerPoint, centerScreen, scale));
                                }
                            }

                            clippedPointsF.Add(TransformPointToScreen(intersectionPoint, centerPoint, centerScreen, scale));
                            didClip = true;
                            lastAddedPoint = intersectionPoint;
                        }
                        clippedPointsF.Add(TransformPointToScreen(geoPoint, centerPoint, centerScreen, scale));
                    }
                    else if (wasContained && i > 0)
                    {
                        var intersectionPoint = getIntersectionPoint(lastPoint, geoPoint);

                        if (didClip)
                        {
                            var interpolationCount = (int)(Math.Sqrt(Math.Pow(intersectionPoint.Longitude - lastAddedPoint.Longitude, 2) + Math.Pow(intersectionPoint.Latitude - lastAddedPoint.Latitude, 2)) / 1);

                            //long edge around the world fix, first part
                            for (var s = interpolationCount-1; s > 0; s--)
                            {
                                // This loop walks from just short of the new crossing back toward
                                // the previous one, with fractions (n-1)/n down to 1/n. The next
                                // loop then walks forward from the previous crossing itself
                                // (fraction 0) up to (n-1)/n, so the fill is traversed in both
                                // directions.
                                var fraction = (float)s / interpolationCount;
                                clippedPointsF.Add(TransformPointToScreen(new GeoPoint(lastAddedPoint.Longitude * (1 - fraction) + intersectionPoint.Longitude * fraction, lastAddedPoint.Latitude * (1 - fraction) + intersectionPoint.Latitude * fraction), centerPoint, centerScreen, scale));
                            }
                            //long edge around the world fix, second part
                            for (var s = 0; s < interpolationCount; s++)
                            {
                                var fraction = (float)s / interpolationCount;
                                clippedPointsF.Add(TransformPointToScreen(new GeoPoint(lastAddedPoint.Longitude * (1 - fraction) + intersectionPoint.Longitude * fraction, lastAddedPoint.Latitude * (1 - fraction) + intersectionPoint.Latitude * fraction), centerPoint, centerScreen, scale));
                            }
                        }

                        // The crossing is emitted after any fill and becomes the start of the next
                        // fill.
                        clippedPointsF.Add(TransformPointToScreen(intersectionPoint, centerPoint, centerScreen, scale));
                        didClip = true;
                        lastAddedPoint = intersectionPoint;
                    }

                    // Updated for every point, inside or not, so the next crossing test uses the
                    // actual preceding vertex.
                    lastPoint = geoPoint;
                    wasContained = pointIsContained;
                }
                else
                {
                    clippedPointsF.Add(TransformPointToScreen(geoPoint, centerPoint, centerScreen, scale));
                }
            }

            return clippedPointsF.ToArray();
        }

        /// <summary>
        /// Intersection of the infinite lines through p1–p2 and p3–p4 by the determinant formula,
        /// with longitude as x and latitude as y. For parallel lines the denominator is zero and
        /// the float division yields infinity or NaN, which fails the range test in
        /// getIntersectionPoint.
        /// </summary>
        private GeoPoint lineIntersection(GeoPoint p1, GeoPoint p2, GeoPoint p3, GeoPoint p4)
        {
            var pX = ((p1.Longitude*p2.Latitude - p1.Latitude*p2.Longitude)*(p3.Longitude - p4.Longitude) - (p3.Longitude*p4.Latitude - p3.Latitude*p4.Longitude)*(p1.Longitude - p2.Longitude))/
                     ((p1.Longitude - p2.Longitude)*(p3.Latitude - p4.Latitude) - (p1.Latitude - p2.Latitude)*(p3.Longitude - p4.Longitude));
            var pY = ((p1.Longitude*p2.Latitude - p1.Latitude*p2.Longitude)*(p3.Latitude - p4.Latitude) - (p3.Longitude*p4.Latitude - p3.Latitude*p4.Longitude)*(p1.Latitude - p2.Latitude))/
                     ((p1.Longitude - p2.Longitude)*(p3.Latitude - p4.Latitude) - (p1.Latitude - p2.Latitude)*(p3.Longitude - p4.Longitude));

            return new GeoPoint(pX, pY);
        }

        /// <summary>
        /// Tests the envelope's border lines in order: min longitude, max latitude, max longitude,
        /// min latitude. The first intersection inside the segment's bounding box, widened by 0.015
        /// degrees on each side to absorb rounding, is returned. Example with a ±180/±90 envelope:
        /// p1 (170, 10) and p2 (190, 10) give (-180, 10) on the first line, which is rejected,
        /// nothing on the parallel top line, and (180, 10) on the third line, which is accepted.
        /// </summary>
        private GeoPoint getIntersectionPoint(GeoPoint p1, GeoPoint p2)
        {
            var edges = new[]
            {
                new GeoPoint(EnvelopeMin.Longitude, EnvelopeMin.Latitude),
                new GeoPoint(EnvelopeMin.Longitude, EnvelopeMax.Latitude),
                new GeoPoint(EnvelopeMax.Longitude, EnvelopeMax.Latitude),
                new GeoPoint(EnvelopeMax.Longitude, EnvelopeMin.Latitude),
                new GeoPoint(EnvelopeMin.Longitude, EnvelopeMin.Latitude)
            };

            for (var i = 1; i < edges.Length; i++)
            {
                var p3 = edges[i - 1];
                var p4 = edges[i];

                var intersect = lineIntersection(p1, p2, p3, p4);

                if (intersect.Longitude >= Math.Min(p1.Longitude, p2.Longitude) - 0.015 && intersect.Longitude <= Math.Max(p1.Longitude, p2.Longitude) + 0.015 &&
                    intersect.Latitude >= Math.Min(p1.Latitude, p2.Latitude) - 0.015 && intersect.Latitude <= Math.Max(p1.Latitude, p2.Latitude) + 0.015)
                {
                    return intersect;
                }
            }

            // Fallback when no border line qualifies: the midpoint of the segment.
            return new GeoPoint((p1.Longitude + p2.Longitude)/2f, (p1.Latitude + p2.Latitude)/2f);
        }

        /// <summary>
        /// Returns Name, so a projection appears by its name wherever it is converted to text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
