// Stand-in for Esri.ArcGISRuntime.Geometry (ArcGIS Runtime SDK for .NET, not served): geometries,
// spatial references, units and the few GeometryEngine operations 011 calls, on plain planar maths.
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

    public class Polyline : Geometry
    {
        private readonly MapPoint[] _points;
        public Polyline(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) : base(spatialReference) { _points = points.ToArray(); }
        public override GeometryType GeometryType => GeometryType.Polyline;
        public override IReadOnlyList<MapPoint> Points => _points;
    }

    public class Polygon : Geometry
    {
        private readonly MapPoint[] _points;
        public Polygon(IEnumerable<MapPoint> points, SpatialReference spatialReference = null) : base(spatialReference) { _points = points.ToArray(); }
        public override GeometryType GeometryType => GeometryType.Polygon;
        public override IReadOnlyList<MapPoint> Points => _points;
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
            return Rebuild(geometry, geometry.Points.Select(convert), outputSpatialReference);
        }

        public static Geometry NormalizeCentralMeridian(Geometry geometry) => geometry;

        public static Geometry Simplify(Geometry geometry) => geometry;

        /// <summary>Point in polygon (ray casting), or containment of every vertex of the other geometry.</summary>
        public static bool Contains(Geometry container, Geometry within)
        {
            if (container == null || within == null || container.GeometryType != GeometryType.Polygon) return false;
            var ring = container.Points;
            return within.Points.All(p =>
            {
                var inside = false;
                for (int i = 0, j = ring.Count - 1; i < ring.Count; j = i++)
                {
                    if ((ring[i].Y > p.Y) != (ring[j].Y > p.Y)
                        && p.X < (ring[j].X - ring[i].X) * (p.Y - ring[i].Y) / (ring[j].Y - ring[i].Y) + ring[i].X)
                        inside = !inside;
                }
                return inside;
            });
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

        private static Geometry Rebuild(Geometry source, IEnumerable<MapPoint> points, SpatialReference spatialReference)
        {
            switch (source.GeometryType)
            {
                case GeometryType.Point: return points.Single();
                case GeometryType.Polyline: return new Polyline(points, spatialReference);
                default: return new Polygon(points, spatialReference);
            }
        }
    }
}
