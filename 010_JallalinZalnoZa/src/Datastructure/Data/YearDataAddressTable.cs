/*
 * Four table kinds numbered 0 to 3, Input first, Empty last.
 */
namespace Jallalin.ZalnoZa.Datastructure.Data
{
    enum YearDataAddressTable
    {
        Input,
        Appendix,
        FutureSum,
        Empty
    }
}
