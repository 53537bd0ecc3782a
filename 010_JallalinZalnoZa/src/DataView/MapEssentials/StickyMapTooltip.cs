using System;

namespace Jallalin.ZalnoZa.DataView.MapEssentials
{
    /// <summary>
    /// A map tooltip the user pinned to the map; MapConfiguration keeps the pinned ones with the
    /// tab (StickedMapTooltips), so it is saved and cloned with it.
    /// </summary>
    [Serializable]
    public class StickyMapTooltip
    {
    }
}
