// Stand-in for Esri.ArcGISRuntime.Geometry (ArcGIS Runtime SDK for .NET, not served): geometries,
// spatial references, units and the few GeometryEngine operations 011 calls, on plain planar maths
// (buffers: circles around the vertices, hulls along the segments, joined by a plain polygon union).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Esri.ArcGISRuntime.Geometry
{
    public enum GeometryType { Unknown = 0, Point = 1, Envelope = 2, Polyline = 3, Polygon = 4, Multipoint = 5 }

    public enum GeodeticCurveType { Geodesic, Loxodrome, GreatElliptic, NormalSection, ShapePreserving }

    public class SpatialReference
    {
        public SpatialReference(int wkid) { Wkid = wkid; }
        public int Wkid { get; }
        public bool IsGeographic => Wkid == 4326;
    }

    public static class SpatialReferences
    {
        public static SpatialReference Wgs84 { get; } = new SpatialReference(4326);
        public static SpatialReference WebMercator { get; } = new SpatialReference(3857);
    }

    public abstract class Geometry
    {
        protected Geometry(SpatialReference spatialReference) { SpatialReference = spatialReference; }
        public SpatialReference SpatialReference { get; }
        public abstract GeometryType GeometryType { get; }
        /// <summary>The vertices, in order (one for a point).</summary>
        public abstract IReadOnlyList<MapPoint> Points { get; }
    }

    public class MapPoint : Geometry
    {
        public MapPoint(double x, double y, SpatialReference spatialReference = null) : base(spatialReference) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public override GeometryType GeometryType => GeometryType.Point;
        public override IReadOnlyList<MapPoint> Points => new[] { this };
    }

    public class Multipoint : Geometry
    {
        private readonly MapPoint[] _points;
        public Multipoint(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) : base(spatialReference) { _points = points.ToArray(); }
        public override GeometryType GeometryType => GeometryType.Multipoint;
        public override IReadOnlyList<MapPoint> Points => _points;
    }

    /// <summary>A line or area of one or more parts (paths or rings); Points are all parts' vertices in order.</summary>
    public abstract class Multipart : Geometry
    {
        private readonly MapPoint[][] _parts;
        protected Multipart(IEnumerable<IEnumerable<MapPoint>> parts, SpatialReference spatialReference) : base(spatialReference)
        {
            _parts = parts.Select(part => part.ToArray()).ToArray();
        }

        public IReadOnlyList<IReadOnlyList<MapPoint>> Parts => _parts;
        public override IReadOnlyList<MapPoint> Points => _parts.SelectMany(part => part).ToArray();
    }

    public class Polyline : Multipart
    {
        public Polyline(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) : this(new[] { points }, spatialReference) { }
        public Polyline(IEnumerable<IEnumerable<MapPoint>> parts, SpatialReference spatialReference = null) : base(parts, spatialReference) { }
        public override GeometryType GeometryType => GeometryType.Polyline;
    }

    /// <summary>Rings filled even-odd: a ring inside another is a hole.</summary>
    public class Polygon : Multipart
    {
        public Polygon(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) : this(new[] { points }, spatialReference) { }
        public Polygon(IEnumerable<IEnumerable<MapPoint>> parts, SpatialReference spatialReference = null) : base(parts, spatialReference) { }
        public override GeometryType GeometryType => GeometryType.Polygon;
    }

    public class Envelope : Geometry
    {
        public Envelope(double xMin, double yMin, double xMax, double yMax, SpatialReference spatialReference = null) : base(spatialReference)
        {
            XMin = xMin;
            YMin = yMin;
            XMax = xMax;
            YMax = yMax;
        }

        public double XMin { get; }
        public double YMin { get; }
        public double XMax { get; }
        public double YMax { get; }
        public override GeometryType GeometryType => GeometryType.Envelope;
        public override IReadOnlyList<MapPoint> Points => new[]
            { new MapPoint(XMin, YMin, SpatialReference), new MapPoint(XMax, YMin, SpatialReference), new MapPoint(XMax, YMax, SpatialReference), new MapPoint(XMin, YMax, SpatialReference) };
    }

    public class LinearUnit
    {
        internal LinearUnit(string name, double metres) { Name = name; Metres = metres; }
        public string Name { get; }
        internal double Metres { get; }
    }

    public static class LinearUnits
    {
        public static LinearUnit Kilometers { get; } = new LinearUnit("Kilometers", 1000);
        public static LinearUnit Miles { get; } = new LinearUnit("Miles", 1609.344);
    }

    public class AreaUnit
    {
        internal AreaUnit(string name, double squareMetres) { Name = name; SquareMetres = squareMetres; }
        public string Name { get; }
        internal double SquareMetres { get; }
    }

    public static class AreaUnits
    {
        public static AreaUnit SquareKilometers { get; } = new AreaUnit("SquareKilometers", 1e6);
        public static AreaUnit SquareMiles { get; } = new AreaUnit("SquareMiles", 2589988.110336);
        public static AreaUnit Acres { get; } = new AreaUnit("Acres", 4046.8564224);
    }

    public static class GeometryEngine
    {
        private const double EarthRadius = 6378137;

        /// <summary>Projects between WGS84 and Web Mercator; any other pair is returned unchanged.</summary>
        public static Geometry Project(Geometry geometry, SpatialReference outputSpatialReference)
        {
            if (geometry == null || outputSpatialReference == null || geometry.SpatialReference == null
                || geometry.SpatialReference.Wkid == outputSpatialReference.Wkid)
                return geometry;
            Func<MapPoint, MapPoint> convert;
            if (geometry.SpatialReference.Wkid == 4326 && outputSpatialReference.Wkid == 3857)
                convert = p => new MapPoint(p.X * Math.PI / 180 * EarthRadius,
                    Math.Log(Math.Tan(Math.PI / 4 + p.Y * Math.PI / 360)) * EarthRadius, outputSpatialReference);
            else if (geometry.SpatialReference.Wkid == 3857 && outputSpatialReference.Wkid == 4326)
                convert = p => new MapPoint(p.X / EarthRadius * 180 / Math.PI,
                    (2 * Math.Atan(Math.Exp(p.Y / EarthRadius)) - Math.PI / 2) * 180 / Math.PI, outputSpatialReference);
            else
                return geometry;
            return Rebuild(geometry, convert, outputSpatialReference);
        }

        public static Geometry NormalizeCentralMeridian(Geometry geometry) => geometry;

        public static Geometry Simplify(Geometry geometry) => geometry;

        /// <summary>Point in polygon (ray casting over every ring), or containment of every vertex of the other geometry.</summary>
        public static bool Contains(Geometry container, Geometry within)
        {
            if (container == null || within == null || container.GeometryType != GeometryType.Polygon) return false;
            var rings = ((Polygon)container).Parts.Select(ring => ring.Select(p => new Pt(p.X, p.Y)).ToList()).ToList();
            return within.Points.All(p => Inside(rings, new Pt(p.X, p.Y)));
        }

        /// <summary>Length along the vertices, in metres of the map's plane, converted to the unit.</summary>
        public static double LengthGeodetic(Geometry geometry, LinearUnit lengthUnit, GeodeticCurveType curveType)
        {
            var points = Metric(geometry);
            double length = 0;
            for (var i = 1; i < points.Count; i++)
                length += Math.Sqrt(Math.Pow(points[i].X - points[i - 1].X, 2) + Math.Pow(points[i].Y - points[i - 1].Y, 2));
            return length / lengthUnit.Metres;
        }

        /// <summary>Shoelace area, in square metres of the map's plane, converted to the unit.</summary>
        public static double AreaGeodetic(Geometry geometry, AreaUnit areaUnit, GeodeticCurveType curveType)
        {
            var points = Metric(geometry);
            double area = 0;
            for (int i = 0, j = points.Count - 1; i < points.Count; j = i++)
                area += (points[j].X + points[i].X) * (points[j].Y - points[i].Y);
            return Math.Abs(area / 2) / areaUnit.SquareMetres;
        }

        private static IReadOnlyList<MapPoint> Metric(Geometry geometry)
            => geometry?.SpatialReference?.Wkid == 4326 ? Project(geometry, SpatialReferences.WebMercator).Points : geometry?.Points ?? new MapPoint[0];

        private static Geometry Rebuild(Geometry source, Func<MapPoint, MapPoint> convert, SpatialReference spatialReference)
        {
            switch (source)
            {
                case MapPoint point: return convert(point);
                case Multipoint multipoint: return new Multipoint(multipoint.Points.Select(convert), spatialReference);
                case Polyline polyline: return new Polyline(polyline.Parts.Select(part => part.Select(convert)), spatialReference);
                case Polygon polygon: return new Polygon(polygon.Parts.Select(part => part.Select(convert)), spatialReference);
                default:
                    var envelope = (Envelope)source;
                    var min = convert(new MapPoint(envelope.XMin, envelope.YMin));
                    var max = convert(new MapPoint(envelope.XMax, envelope.YMax));
                    return new Envelope(min.X, min.Y, max.X, max.Y, spatialReference);
            }
        }

        /// <summary>
        /// Buffers each geometry by its distance (the last distance serves the rest): circles of
        /// <see cref="CircleVertices"/> vertices around its vertices, the hull of two such circles
        /// along each segment, and a polygon's own area, joined into one polygon. Geodesic circles are
        /// drawn on the sphere around the vertex (so they grow toward the poles on the Web Mercator
        /// plane); other curve types draw them in Web Mercator metres. With unionResult all buffers
        /// become one polygon. The result is in the first geometry's spatial reference; maxDeviation
        /// is not used.
        /// </summary>
        public static IReadOnlyList<Polygon> BufferGeodetic(IEnumerable<Geometry> geometries, IEnumerable<double> distances, LinearUnit distanceUnit,
            double maxDeviation, GeodeticCurveType curveType, bool unionResult)
        {
            var list = geometries.ToList();
            var metres = distances.Select(distance => distance * distanceUnit.Metres).ToList();
            if (list.Any(geometry => geometry.SpatialReference == null))
                throw new ArgumentException("A geometry to buffer needs a spatial reference.");
            var buffers = list.Select((geometry, i) => BufferRegions(geometry, metres[Math.Min(i, metres.Count - 1)], curveType)).ToList();
            var spatialReference = list.FirstOrDefault()?.SpatialReference;
            var polygons = unionResult
                ? (list.Count == 0 ? new List<List<Pt>>[0] : new[] { Union(buffers.SelectMany(regions => regions).ToList()) })
                : buffers.Select(Union).ToArray();
            return polygons.Select(rings => (Polygon)Project(new Polygon(rings.Select(ring => ring.Select(p => new MapPoint(p.X, p.Y))),
                SpatialReferences.WebMercator), spatialReference)).ToList();
        }

        /// <summary>Vertices of a buffer's circle.</summary>
        private const int CircleVertices = 64;
        /// <summary>Points closer than this (metres of the plane) are one point of a union.</summary>
        private const double Tolerance = 1e-3;
        private const double MeanEarthRadius = 6371008.8;

        internal struct Pt
        {
            public Pt(double x, double y) { X = x; Y = y; }
            public readonly double X, Y;
            public static Pt operator -(Pt a, Pt b) => new Pt(a.X - b.X, a.Y - b.Y);
            public static double Cross(Pt a, Pt b) => a.X * b.Y - a.Y * b.X;
            public static double Dot(Pt a, Pt b) => a.X * b.X + a.Y * b.Y;
            public double Length => Math.Sqrt(X * X + Y * Y);
            public Pt Along(Pt to, double t) => new Pt(X + (to.X - X) * t, Y + (to.Y - Y) * t);
        }

        /// <summary>The areas whose union is the buffer of one geometry, each a list of rings in Web Mercator metres.</summary>
        private static List<List<List<Pt>>> BufferRegions(Geometry geometry, double metres, GeodeticCurveType curveType)
        {
            var regions = new List<List<List<Pt>>>();
            var parts = geometry is Multipart multipart ? multipart.Parts : geometry.Points.Select(point => (IReadOnlyList<MapPoint>)new[] { point }).ToList();
            foreach (var part in parts)
            {
                var circles = part.Select(point => Circle(point, metres, curveType)).ToList();
                if (circles.Count == 1)
                    regions.Add(new List<List<Pt>> { circles[0] });
                var segments = geometry is Polygon ? circles.Count : circles.Count - 1;
                for (var i = 0; i < segments && circles.Count > 1; i++)
                    regions.Add(new List<List<Pt>> { Hull(circles[i].Concat(circles[(i + 1) % circles.Count])) });
            }
            var area = geometry is Polygon polygon ? ((Polygon)Project(polygon, SpatialReferences.WebMercator)).Parts
                .Select(ring => ring.Select(p => new Pt(p.X, p.Y)).ToList()).Where(ring => ring.Count >= 3).ToList() : null;
            if (area?.Count > 0)
                regions.Add(area);
            return regions;
        }

        private static List<Pt> Circle(MapPoint center, double metres, GeodeticCurveType curveType)
        {
            var circle = new List<Pt>();
            var geographic = (MapPoint)Project(center, SpatialReferences.Wgs84);
            var plane = (MapPoint)Project(center, SpatialReferences.WebMercator);
            var lat = geographic.Y * Math.PI / 180;
            var lon = geographic.X * Math.PI / 180;
            var angle = metres / MeanEarthRadius;
            for (var i = 0; i < CircleVertices; i++)
            {
                var bearing = 2 * Math.PI * i / CircleVertices;
                if (curveType != GeodeticCurveType.Geodesic)
                {
                    circle.Add(new Pt(plane.X + metres * Math.Sin(bearing), plane.Y + metres * Math.Cos(bearing)));
                    continue;
                }
                // The point at the distance along the bearing on a sphere.
                var lat2 = Math.Asin(Math.Sin(lat) * Math.Cos(angle) + Math.Cos(lat) * Math.Sin(angle) * Math.Cos(bearing));
                var lon2 = lon + Math.Atan2(Math.Sin(bearing) * Math.Sin(angle) * Math.Cos(lat), Math.Cos(angle) - Math.Sin(lat) * Math.Sin(lat2));
                var point = (MapPoint)Project(new MapPoint(lon2 * 180 / Math.PI, lat2 * 180 / Math.PI, SpatialReferences.Wgs84), SpatialReferences.WebMercator);
                circle.Add(new Pt(point.X, point.Y));
            }
            return circle;
        }

        /// <summary>Convex hull (monotone chain), counter-clockwise.</summary>
        private static List<Pt> Hull(IEnumerable<Pt> points)
        {
            var sorted = points.OrderBy(p => p.X).ThenBy(p => p.Y).ToList();
            var hull = new List<Pt>();
            for (var pass = 0; pass < 2; pass++)
            {
                var start = hull.Count;
                foreach (var p in sorted)
                {
                    while (hull.Count >= start + 2 && Pt.Cross(hull[hull.Count - 1] - hull[hull.Count - 2], p - hull[hull.Count - 2]) <= 0)
                        hull.RemoveAt(hull.Count - 1);
                    hull.Add(p);
                }
                hull.RemoveAt(hull.Count - 1);
                sorted.Reverse();
            }
            return hull;
        }

        /// <summary>
        /// The union of areas (each its rings, filled even-odd): every ring edge is cut where it
        /// crosses another area's edges, the pieces inside another area are dropped, a piece two
        /// areas share is kept once (or dropped, when they lie on either side of it), and the rest
        /// are joined end to end into rings.
        /// </summary>
        private static List<List<Pt>> Union(List<List<List<Pt>>> regions)
        {
            regions = regions.Select(Orient).ToList();
            var boxes = regions.Select(region => Box(region.SelectMany(ring => ring))).ToList();
            var nodes = new List<Pt>();
            var grid = new Dictionary<(long, long), List<int>>();
            var pieces = new HashSet<(int From, int To)>();
            for (var r = 0; r < regions.Count; r++)
                foreach (var ring in regions[r])
                    for (var i = 0; i < ring.Count; i++)
                    {
                        var a = ring[i];
                        var b = ring[(i + 1) % ring.Count];
                        var cuts = new List<double> { 0, 1 };
                        var edgeBox = Box(new[] { a, b });
                        for (var s = 0; s < regions.Count; s++)
                            if (s != r && Overlap(boxes[s], edgeBox))
                                foreach (var other in regions[s])
                                    for (var j = 0; j < other.Count; j++)
                                        Cut(a, b, other[j], other[(j + 1) % other.Count], cuts);
                        cuts.Sort();
                        for (var k = 0; k + 1 < cuts.Count; k++)
                        {
                            var mid = a.Along(b, (cuts[k] + cuts[k + 1]) / 2);
                            var inside = false;
                            for (var s = 0; s < regions.Count && !inside; s++)
                                inside = s != r && Overlap(boxes[s], Box(new[] { mid })) && !OnBoundary(regions[s], mid) && Inside(regions[s], mid);
                            var from = Node(a.Along(b, cuts[k]), nodes, grid);
                            var to = Node(a.Along(b, cuts[k + 1]), nodes, grid);
                            if (!inside && from != to)
                                pieces.Add((from, to));
                        }
                    }

            var outgoing = pieces.Where(piece => !pieces.Contains((piece.To, piece.From))).ToLookup(piece => piece.From);
            var used = new HashSet<(int, int)>();
            var rings = new List<List<Pt>>();
            foreach (var first in outgoing.SelectMany(group => group))
            {
                var ring = new List<Pt>();
                for (var piece = first; used.Add(piece);)
                {
                    ring.Add(nodes[piece.From]);
                    piece = outgoing[piece.To].FirstOrDefault(next => !used.Contains(next));
                    if (piece.From == piece.To)
                        break;
                }
                if (ring.Count >= 3)
                    rings.Add(ring);
            }
            return rings;
        }

        /// <summary>Outer rings counter-clockwise, holes (inside an odd number of the other rings) clockwise.</summary>
        private static List<List<Pt>> Orient(List<List<Pt>> rings)
        {
            return rings.Select(ring =>
            {
                var hole = rings.Count(other => other != ring && Inside(new List<List<Pt>> { other }, ring[0])) % 2 == 1;
                double area = 0;
                for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                    area += Pt.Cross(ring[j], ring[i]);
                return (area > 0) == hole ? Enumerable.Reverse(ring).ToList() : ring;
            }).ToList();
        }

        /// <summary>Adds where a-b crosses c-d (as a fraction of a-b), or, when they lie on one line, where c and d fall on a-b.</summary>
        private static void Cut(Pt a, Pt b, Pt c, Pt d, List<double> cuts)
        {
            var ab = b - a;
            var cd = d - c;
            var denominator = Pt.Cross(ab, cd);
            if (Math.Abs(denominator) > 1e-12 * ab.Length * cd.Length)
            {
                var t = Pt.Cross(c - a, cd) / denominator;
                var u = Pt.Cross(c - a, ab) / denominator;
                if (t > 0 && t < 1 && u >= 0 && u <= 1)
                    cuts.Add(t);
            }
            else if (ab.Length > 0 && Math.Abs(Pt.Cross(c - a, ab)) / ab.Length < Tolerance)
            {
                foreach (var p in new[] { c, d })
                {
                    var t = Pt.Dot(p - a, ab) / Pt.Dot(ab, ab);
                    if (t > 0 && t < 1)
                        cuts.Add(t);
                }
            }
        }

        /// <summary>The index of the point among the nodes, a point within the tolerance of one being that one.</summary>
        private static int Node(Pt p, List<Pt> nodes, Dictionary<(long, long), List<int>> grid)
        {
            var cellX = (long)Math.Floor(p.X / Tolerance);
            var cellY = (long)Math.Floor(p.Y / Tolerance);
            for (var x = cellX - 1; x <= cellX + 1; x++)
                for (var y = cellY - 1; y <= cellY + 1; y++)
                    if (grid.TryGetValue((x, y), out var cell))
                        foreach (var index in cell)
                            if ((nodes[index] - p).Length < Tolerance)
                                return index;
            nodes.Add(p);
            if (!grid.TryGetValue((cellX, cellY), out var own))
                grid[(cellX, cellY)] = own = new List<int>();
            own.Add(nodes.Count - 1);
            return nodes.Count - 1;
        }

        internal static bool Inside(List<List<Pt>> rings, Pt p)
        {
            var inside = false;
            foreach (var ring in rings)
                for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                {
                    if ((ring[i].Y > p.Y) != (ring[j].Y > p.Y)
                        && p.X < (ring[j].X - ring[i].X) * (p.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
                        inside = !inside;
                }
            return inside;
        }

        private static bool OnBoundary(List<List<Pt>> rings, Pt p)
            => rings.Any(ring => ring.Select((a, i) => DistanceToSegment(p, a, ring[(i + 1) % ring.Count])).Min() < Tolerance);

        internal static double DistanceToSegment(Pt p, Pt a, Pt b)
        {
            var ab = b - a;
            var t = Pt.Dot(ab, ab) > 0 ? Math.Max(0, Math.Min(1, Pt.Dot(p - a, ab) / Pt.Dot(ab, ab))) : 0;
            return (p - a.Along(b, t)).Length;
        }

        private static (double XMin, double YMin, double XMax, double YMax) Box(IEnumerable<Pt> points)
        {
            var list = points.ToList();
            return (list.Min(p => p.X) - Tolerance, list.Min(p => p.Y) - Tolerance, list.Max(p => p.X) + Tolerance, list.Max(p => p.Y) + Tolerance);
        }

        private static bool Overlap((double XMin, double YMin, double XMax, double YMax) a, (double XMin, double YMin, double XMax, double YMax) b)
            => a.XMin <= b.XMax && b.XMin <= a.XMax && a.YMin <= b.YMax && b.YMin <= a.YMax;
    }
}
