/*
 * Two load states with NotLoaded as zero, so the default means not loaded.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public enum MemberLoadStatus
    {
        NotLoaded = 0x0,
        Loaded = 0x1
    }
}
