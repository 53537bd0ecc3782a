/*
 * Kinds of map layer entries; Operational is explicitly zero, and Folder and Basemap follow in
 * order.
 */
namespace WelleLia.ArcGISMap.Enums
{
    public enum ELayerType
    {
        Operational = 0,
        Folder,
        Basemap
    }
}
