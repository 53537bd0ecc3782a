/*
 * Carries the overall bounding box read from the shape file header.
 */
using System.Drawing;

namespace WelleLia.QuariVio.ShapeFile
{
    class ShapeFileHeader
    {
        public RectangleF BoundingBox;
    }
}
