/*
 * Extension helpers that read an enum value's Description attribute and translate the app's
 * EGeometryType, imported here under the alias GeometryType, to and from ArcGIS Runtime sketch
 * modes and geometry types. The three Does... predicates split the eight listed shapes into
 * disjoint groups: closed areas select, lines measure, and only Circle does both, so exactly one
 * predicate is true for each listed shape and all three are false for any other value.
 */
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.UI;
using System;
using System.ComponentModel;
using System.Reflection;
using GeometryType = WelleLia.ArcGISMap.Enums.EGeometryType;

namespace WelleLia.ArcGISMap.Helpers
{
    public static class Enumerations
    {
        /// <summary>
        /// Falls back to the member name when no DescriptionAttribute is present; the value must be
        /// a named member, since GetField finds nothing for an undefined or combined value and the
        /// chained call then throws.
        /// </summary>
        public static string GetEnumDescription(this Enum enumValue)
        {
            var enumName = enumValue.ToString();

            var descriptions = enumValue.GetType()
               .GetField(enumName)
               .GetCustomAttributes(typeof(DescriptionAttribute), false);

            return (descriptions.Length > 0) ? ((DescriptionAttribute)descriptions[0]).Description : enumName;
        }

        /// <summary>
        /// True for the closed area shapes; Circle is left out here because
        /// DoesBothSelectionAndMeasurement claims it.
        /// </summary>
        public static bool DoesSelectionOnly(this GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Triangle:
                case GeometryType.Rectangle:
                case GeometryType.Ellipse:
                case GeometryType.Polygon:
                case GeometryType.FreehandPolygon:
                    return true;
                case GeometryType.Line:
                case GeometryType.Circle:
                case GeometryType.FreehandLine:
                    return false;
                default:
                    return false;
            }
        }

        public static bool DoesMeasurementOnly(this GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Line:
                case GeometryType.FreehandLine:
                    return true;
                case GeometryType.Triangle:
                case GeometryType.Rectangle:
                case GeometryType.Circle:
                case GeometryType.Ellipse:
                case GeometryType.Polygon:
                case GeometryType.FreehandPolygon:
                    return false;
                default:
                    return false;
            }
        }

        public static bool DoesBothSelectionAndMeasurement(this GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Circle:
                    return true;
                case GeometryType.Line:
                case GeometryType.Triangle:
                case GeometryType.Rectangle:
                case GeometryType.Ellipse:
                case GeometryType.Polygon:
                case GeometryType.FreehandLine:
                case GeometryType.FreehandPolygon:
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Each listed shape maps to the sketch mode of the same shape, Line becoming Polyline; any
        /// other value falls back to Point sketching.
        /// </summary>
        public static SketchCreationMode ToSketchCreationMode(this GeometryType geometryType)
        {
            switch (geometryType)
            {
                case GeometryType.Line:
                    return SketchCreationMode.Polyline;
                case GeometryType.Polygon:
                    return SketchCreationMode.Polygon;
                case GeometryType.Circle:
                    return SketchCreationMode.Circle;
                case GeometryType.Ellipse:
                    return SketchCreationMode.Ellipse;
                case GeometryType.Rectangle:
                    return SketchCreationMode.Rectangle;
                case GeometryType.Triangle:
                    return SketchCreationMode.Triangle;
                case GeometryType.FreehandLine:
                    return SketchCreationMode.FreehandLine;
                case GeometryType.FreehandPolygon:
                    return SketchCreationMode.FreehandPolygon;
                default:
                    return SketchCreationMode.Point;
            }
        }

        /// <summary>
        /// Takes ArcGIS Runtime's own GeometryType, written in full because the short name is the
        /// alias; Envelope comes back as Rectangle, and any other kind, such as Point, throws
        /// NotSupportedException.
        /// </summary>
        public static GeometryType ToGeometryType(this Esri.ArcGISRuntime.Geometry.GeometryType geometryType)
        {
            switch (geometryType)
            {
                case Esri.ArcGISRuntime.Geometry.GeometryType.Polyline:
                    return GeometryType.Line;
                case Esri.ArcGISRuntime.Geometry.GeometryType.Envelope:
                    return GeometryType.Rectangle;
                case Esri.ArcGISRuntime.Geometry.GeometryType.Polygon:
                    return GeometryType.Polygon;
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
