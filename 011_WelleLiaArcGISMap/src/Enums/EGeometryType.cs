/*
 * Shapes the user can draw, each tagged with a Description naming what it measures: distance for
 * lines, area for closed shapes, or buffer.
 */
using System.ComponentModel;

namespace WelleLia.ArcGISMap.Enums
{
    public enum EGeometryType
    {
        [Description("Distance")] Line,
        [Description("Area")] Triangle,
        [Description("Area")] Rectangle,
        [Description("Area")] Circle,
        [Description("Area")] Ellipse,
        [Description("Area")] Polygon,
        [Description("Distance")] FreehandLine,
        [Description("Area")] FreehandPolygon,
        [Description("Buffer")] Buffer
    }
}
