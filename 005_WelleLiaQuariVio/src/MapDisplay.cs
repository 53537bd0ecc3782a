/*
 * Holds view state for drawing a map: a center in map coordinates, a screen rectangle, a zoom
 * factor, a projection id and lists of layer ids. The factor is stored relative to screen width.
 * Scale turns it into pixels per map unit, Lod derives a detail level from it, and ToMap uses
 * Scale with both centers to convert screen points.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace WelleLia.QuariVio
{
    [Serializable]
    public class MapDisplay
    {
        private bool autoZoom;
        private float scale = 0.5f;
        /// <summary>
        /// With width 600, setting 120 stores 120/600 = 0.2, which is raised to the 0.3 floor, so
        /// Scale then reads 180.
        /// </summary>
        public float Scale
        {
            get { return scale * DisplayBounds.Width; }
            set { scale = Math.Max(0.3f, value / DisplayBounds.Width); }
        }

        public PointF CenterPoint { get; set; }
        public Rectangle DisplayBounds { get; set; }
        /// <summary>
        /// For the default 0.5: 0.5/360*1000 ≈ 1.39, root ≈ 1.18, truncated to 1; at the 0.3 floor
        /// the result is 0.
        /// </summary>
        public int Lod { get { return (int) Math.Sqrt(scale/360f*1000f); } }

        public Point CenterScreen
        {
            get
            {
                // For the default bounds (10,10,600,400) this gives (10 + 590/2, 10 + 390/2) =
                // (305,205).
                int x = DisplayBounds.X + (DisplayBounds.Width - DisplayBounds.X)/2;
                int y = DisplayBounds.Y + (DisplayBounds.Height - DisplayBounds.Y)/2;
                return new Point(x, y);
            }
        }

        private Guid projectionGuid = Guid.Empty;

        public Guid ProjectionGuid
        {
            get { return projectionGuid; }
            set { projectionGuid = value; }
        }

        private List<Guid> visibleLayersGuid = new List<Guid>() { Guid.Empty };

        public List<Guid> VisibleLayersGuid
        {
            get
            {
                if (visibleLayersGuid == null) visibleLayersGuid = new List<Guid>() { Guid.Empty };
                return visibleLayersGuid;
            }
        }

        private List<Guid> layersWithLegendGuid = new List<Guid>();

        public List<Guid> LayersWithLegendGuid
        {
            get 
            {
                if (layersWithLegendGuid == null) { layersWithLegendGuid = new List<Guid>(); }
                return layersWithLegendGuid; 
            }
        }

        // Default to global map
        public MapDisplay(Guid pProjectionGuid)
        {
            this.CenterPoint = new PointF(0,0);
            this.DisplayBounds = new Rectangle(10, 10, 600, 400);
            projectionGuid = pProjectionGuid;

            AutoZoom = false;
        }

        public float AbsoluteScale { get { return scale;  } set { scale = value; } }
        public bool AutoZoom { get { return autoZoom; } set { autoZoom = value; } }

        /// <summary>
        /// The visible-layer list is copied, so edits to one instance's list don't reach the other;
        /// the legend list is not carried over.
        /// </summary>
        public MapDisplay Clone()
        {
            return new MapDisplay(this.ProjectionGuid)
                {
                    scale = scale,
                    CenterPoint = this.CenterPoint,
                    DisplayBounds = this.DisplayBounds,
                    visibleLayersGuid = new List<Guid>(this.VisibleLayersGuid),
                    AutoZoom = this.AutoZoom
                };
        }

        /// <summary>
        /// Reset the display to center on given point and set the scale given from projection. 
        /// NOTE: Center the map and projection first.
        /// </summary>
        public void Reset(Guid pProjectionGuid, PointF pCenterPoint, float pScale)
        {
            // Writes the stored factor directly, skipping the width division and 0.3 floor of the
            // Scale setter.
            projectionGuid = pProjectionGuid;
            CenterPoint = pCenterPoint;
            scale = pScale;
        }

        public PointF ToMap(PointF point)
        {
            // Y is negated because screen y grows downward; with center screen (305,205), Scale
            // 300 and CenterPoint (0,0), point (605,205) maps to (1,0).
            return new PointF((point.X - CenterScreen.X) / Scale + CenterPoint.X, -(point.Y - CenterScreen.Y) / Scale + CenterPoint.Y);
        }

        /// <summary>
        /// Twice the signed area of triangle p1,p2,p3 with longitude as x and latitude as y;
        /// positive when p3 lies to the left of p1→p2.
        /// </summary>
        private double crossProduct(MapProjections.GeoPoint p1, MapProjections.GeoPoint p2, MapProjections.GeoPoint p3)
        {
            return (p2.Longitude - p1.Longitude) * (p3.Latitude - p1.Latitude) - (p3.Longitude - p1.Longitude) * (p2.Latitude - p1.Latitude);
        }

        private bool doLinesIntersect(MapProjections.GeoPoint p1, MapProjections.GeoPoint p2, MapProjections.GeoPoint p3, MapProjections.GeoPoint p4)
        {
            return crossProduct(p1, p2, p3) != crossProduct(p1, p2, p4) || crossProduct(p3, p4, p1) != crossProduct(p3, p4, p2);
        }
    }
}
