/*
 * Four validation states, Valid being zero and so the default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    enum ValidationState
    {
        Valid,
        UpdateNeeded,
        Invalid,
        DifferentProcessedVersion
    }
}
