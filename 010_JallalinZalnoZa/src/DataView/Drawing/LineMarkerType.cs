/*
 * Eight line marker kinds, with None as the zero default value.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    enum LineMarkerType
    {
        None,
        Circle,
        Rectangle,
        Diamond,
        Cross,
        Cross45,
        Triangle,
        TriangleDown
    }
}
