/*
 * Carries the MapDrawer that raised a change, as a DataDrawerChangedPackage with a settable
 * Source.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    internal class MapDrawerChangedPackage : DataDrawerChangedPackage
    {
        public MapDrawerChangedPackage(MapDrawer source)
        {
            Source = source;
        }

        public MapDrawer Source { get; set; }
    }
}
