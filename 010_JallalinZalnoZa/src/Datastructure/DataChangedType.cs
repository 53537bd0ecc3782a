/*
 * Two change kinds: Full is zero and the default, Calculate is one.
 */
namespace Jallalin.ZalnoZa.Datastructure 
{
    enum DataChangedType
    {
        Full,
        Calculate
    }
}
