/*
 * Three ways to show blanks, Hide being zero and the default.
 */
namespace Jallalin.ZalnoZa.DataView.ChartTypes 
{
    enum ShowBlanksAsType
    {
        Hide,
        ShowAll,
        ShowMiddle
    }
}
