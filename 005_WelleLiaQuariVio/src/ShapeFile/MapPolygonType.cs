/*
 * Distinguishes polygon shapes (0) from line shapes (1).
 */
namespace WelleLia.QuariVio.ShapeFile
{
    public enum MapPolygonType
    {
        Polygon = 0,
        Line = 1
    }
}
