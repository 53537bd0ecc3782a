/*
 * Map loading states that distinguish a load that produced data from one that produced none.
 */
namespace WelleLia.ArcGISMap.Enums
{
    public enum EMapLoadingStatus
    {
        None,
        Started,
        DataLoaded,
        NoDataLoaded
    }
}
