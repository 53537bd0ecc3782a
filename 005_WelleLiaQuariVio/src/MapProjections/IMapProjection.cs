/*
 * Defines what a map projection offers: converting geographic points to a projected plane and
 * back, and, given a projected center point, a screen center and a scale, converting to and from
 * pixel positions. It also covers clipped polygon paths at a chosen level of detail, their pixel
 * bounds, an envelope containment test and a fitted starting scale.
 */
using System;
using System.Drawing;
using WelleLia.QuariVio.ShapeFile;

namespace WelleLia.QuariVio.MapProjections
{
    public interface IMapProjection
    {
        Guid Guid { get; set; }
        string Name { get; set; }

        /// <summary>
        /// Geographic bounds of the projection, against which input points are tested and clamped.
        /// </summary>
        GeoPoint EnvelopeMax { get; }
        GeoPoint EnvelopeMin { get; }

        PointF TransformPointToScreen(GeoPoint geoPoint, PointF centerPoint, Point centerScreen, float scale);
        GeoPoint TransformPointFromScreen(Point point, PointF centerPoint, Point centerScreen, float scale);
        GeoPoint TransformPointFromScreen(PointF point, PointF centerPoint, Point centerScreen, float scale);

        Rectangle GetTransformedBondingPoints(MapPolygon polygon, PointF centerPoint, Point centerScreen, float scale);
        PointF[] GetTransformedPath(MapPolygon polygon, int lod, PointF centerPoint, Point centerScreen, float scale);
        PointF[] GetTransformedPath(MapPolygon polygon, int lod, int maxPoints, PointF centerPoint, Point centerScreen, float scale);
        PointF GetTransformedPoint(MapPosPoint point, PointF centerPoint, Point centerScreen, float scale);

        bool ProjectionContainsPoint(GeoPoint geoPoint);
        PointF CenterPoint();
        float ResetScale(Point pCenterScreen, Rectangle pDisplayBounds);

        PointF ToScreen(GeoPoint geoPoint);
        GeoPoint FromScreen(PointF point);
    }
}
