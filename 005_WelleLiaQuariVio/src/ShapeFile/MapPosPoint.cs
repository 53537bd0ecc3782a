/*
 * Wraps one geographic point from a point record, fixed at construction.
 */
using WelleLia.QuariVio.MapProjections;

namespace WelleLia.QuariVio.ShapeFile
{
    public class MapPosPoint
    {
        public GeoPoint Point { get; private set; }

        public MapPosPoint(GeoPoint point)
        {
            Point = point;
        }
    }
}
