/*
 * Supplies one shared set of Microsoft Sans Serif fonts for the map manager's tabs, layer headings
 * and layer names. The fonts are created once, on the first request.
 */
using System.Drawing;

namespace WelleLia.CubeBrowser.Design.DesignLibraries
{
    public class MapManagerDesign
    {
        private static MapManagerDesign _instance;

        public Font TabFont { get; }

        public Font LayerHeadingFont { get; }
        public Font LayerNameFont { get; }

        private MapManagerDesign()
        {
            TabFont = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular);
            LayerHeadingFont = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold);
            LayerNameFont = new Font("Microsoft Sans Serif", 13F, FontStyle.Regular);
        }

        public static MapManagerDesign LoadDesign()
        {
            // The first call creates the instance; every later call returns that same instance and
            // its fonts.
            if (_instance == null) _instance = new MapManagerDesign();
            return _instance;
        }

    }
}
