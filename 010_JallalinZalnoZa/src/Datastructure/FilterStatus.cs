/*
 * Three filter statuses, Off being zero and so the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum FilterStatus
    {
        Off,
        Valid,
        Invalid
    }
}
