/*
 * How far a reload goes: nothing at all, a recalculation, or a refresh.
 */
namespace WelleLia.ArcGISMap.Enums
{
    public enum EReloadMode
    {
        None,
        Recalculate,
        Refresh
    }
}
