/*
 * Six line styles, with None as the zero default value.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    enum LineTypeType
    {
        None,
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDash
    }
}
