// Stand-in for Esri.ArcGISRuntime.Geometry (ArcGIS Runtime SDK for .NET, not served): geometries,
// spatial references, units and the few GeometryEngine operations 011 calls, on plain planar maths
// (buffers and their union hand on to NetTopologySuite).
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Operation.Union;
using Nts = NetTopologySuite.Geometries;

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

        /// <summary>Every vertex of the other geometry inside the polygon (its rings filled even-odd), by NetTopologySuite.</summary>
        public static bool Contains(Geometry container, Geometry within)
        {
            if (container == null || within == null || container.GeometryType != GeometryType.Polygon) return false;
            var area = ToNts(container);
            return within.Points.All(p => area.Contains(ToNts(p)));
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
        /// Buffers each geometry by its distance (the last distance serves the rest), handing on to
        /// NetTopologySuite: the geometry (a polygon's rings filled even-odd) goes to Web Mercator
        /// metres and is buffered there (<see cref="QuadrantSegments"/> segments a quarter circle);
        /// with unionResult all buffers are joined into one polygon. A geodesic buffer is a
        /// plain approximation: its distance is scaled by Web Mercator's scale factor 1/cos(latitude)
        /// at the geometry's centre, so it is about the right size on the ground there; other curve
        /// types buffer by plain Web Mercator metres. The result is in the first geometry's spatial
        /// reference, its parts the shells and holes of every polygon; maxDeviation is not used.
        /// </summary>
        public static IReadOnlyList<Polygon> BufferGeodetic(IEnumerable<Geometry> geometries, IEnumerable<double> distances, LinearUnit distanceUnit,
            double maxDeviation, GeodeticCurveType curveType, bool unionResult)
        {
            var list = geometries.ToList();
            var metres = distances.Select(distance => distance * distanceUnit.Metres).ToList();
            if (list.Any(geometry => geometry.SpatialReference == null))
                throw new ArgumentException("A geometry to buffer needs a spatial reference.");
            var buffers = list.Select((geometry, i) =>
            {
                var plane = ToNts(Project(geometry, SpatialReferences.WebMercator));
                var distance = metres[Math.Min(i, metres.Count - 1)];
                if (curveType == GeodeticCurveType.Geodesic)
                {
                    var centre = plane.EnvelopeInternal.Centre;
                    var latitude = ((MapPoint)Project(new MapPoint(centre.X, centre.Y, SpatialReferences.WebMercator), SpatialReferences.Wgs84)).Y;
                    distance /= Math.Cos(latitude * Math.PI / 180);
                }
                return plane.Buffer(distance, QuadrantSegments);
            }).ToList();
            if (unionResult && buffers.Count > 0)
                buffers = new List<Nts.Geometry> { UnaryUnionOp.Union(buffers) };
            var spatialReference = list.FirstOrDefault()?.SpatialReference;
            return buffers.Select(buffer => (Polygon)Project(ToPolygon(buffer), spatialReference)).ToList();
        }

        /// <summary>Segments of a quarter circle in a buffer (64 vertices a circle).</summary>
        private const int QuadrantSegments = 16;

        /// <summary>The geometry as NetTopologySuite's; a polygon's rings are joined even-odd (a ring inside another is a hole).</summary>
        internal static Nts.Geometry ToNts(Geometry geometry)
        {
            var factory = Nts.GeometryFactory.Default;
            Func<IEnumerable<MapPoint>, Nts.Coordinate[]> coordinates = points => points.Select(p => new Nts.Coordinate(p.X, p.Y)).ToArray();
            switch (geometry)
            {
                case MapPoint point: return factory.CreatePoint(new Nts.Coordinate(point.X, point.Y));
                case Polyline polyline: return factory.CreateMultiLineString(polyline.Parts.Select(part => factory.CreateLineString(coordinates(part))).ToArray());
                case Polygon polygon:
                    return polygon.Parts.Select(ring => (Nts.Geometry)factory.CreatePolygon(coordinates(ring.Concat(new[] { ring[0] }))))
                        .Aggregate((area, ring) => area.SymmetricDifference(ring));
                default: return factory.CreateMultiPointFromCoords(coordinates(geometry.Points));
            }
        }

        /// <summary>A polygon or multipolygon of NetTopologySuite's (Web Mercator) as a polygon whose parts are every shell and hole, each without its closing vertex.</summary>
        private static Polygon ToPolygon(Nts.Geometry area)
        {
            var rings = Enumerable.Range(0, area.NumGeometries).Select(area.GetGeometryN).OfType<Nts.Polygon>()
                .SelectMany(polygon => new[] { polygon.ExteriorRing }.Concat(polygon.InteriorRings));
            return new Polygon(rings.Select(ring => ring.Coordinates.Take(ring.NumPoints - 1).Select(c => new MapPoint(c.X, c.Y))), SpatialReferences.WebMercator);
        }
    }
}
