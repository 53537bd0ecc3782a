/*
 * Five positions numbered 0 to 4; Filters is zero and the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum FieldPosition
    {
        Filters = 0x0,
        Columns = 0x1,
        Rows = 0x2,
        Datas = 0x3,
        NotActive = 0x4
    }
}
