/*
 * Holds one shape record: its header number and length, point markers or line and polygon parts,
 * bounding box, attribute-derived text, and drawing brush, pen and icon.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using WelleLia.QuariVio.MapProjections;

namespace WelleLia.QuariVio.ShapeFile
{
    public class MapRegion
    {
        public Brush FillBrush { get; set; }

        public Pen LinePen { get; set; }

        public Image PointIcon { get; set; }

        public int RecordNumber { get; set; }

        public int ContentLength { get; set; }

        public string Name { get; set; }

        public string Info { get; set; }

        public string SwitchValue { get; set; }

        public MapPolygon[] Paths { get; set; }

        public MapPosPoint[] Points { get; set; }

        public RectangleF BoundingBox { get; set; }

        /// <summary>
        /// Both arrays start empty, so a region read as one kind has an empty, not null, array of
        /// the other kind.
        /// </summary>
        public MapRegion()
        {
            Paths = new MapPolygon[0];
            Points = new MapPosPoint[0];
        }
    }
}
