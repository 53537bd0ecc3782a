/*
 * Two operational layer kinds with fixed values 0 and 1, each carrying a Description string.
 */
using System.ComponentModel;

namespace WelleLia.ArcGISMap.Enums
{
    public enum EOperationalLayerTypes
    {
        [Description("CustomOperationalLayer")]
        CustomOperationLayer = 0,
        [Description("OperationalLayer")]
        OperationLayer = 1
    }
}
