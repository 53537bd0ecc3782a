using System;
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.DataView.MapEssentials
{
    /// <summary>
    /// The layers (and folders) of one level of the map view's layer tree, in drawing order.
    /// </summary>
    [Serializable]
    public class MapLayerList : List<MapLayerAbstract>
    {
    }
}
