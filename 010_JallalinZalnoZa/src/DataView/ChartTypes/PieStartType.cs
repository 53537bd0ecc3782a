/*
 * Four pie start directions, numbered 0 (Up) to 3 (Down).
 */
namespace Jallalin.ZalnoZa.DataView.ChartTypes 
{
    enum PieStartType
    {
        Up,
        Left,
        Right,
        Down
    }
}
