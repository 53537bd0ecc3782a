/*
 * A tree node that carries a map layer and shows its name as text.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView.MapEssentials;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
    class MapLayerListViewItem : TreeNode
    {
        public MapLayerAbstract MapLayer { get; private set; }

        public MapLayerListViewItem(MapLayerAbstract ml)
            : base()
        {
            this.MapLayer = ml;
            this.Text = ml.Name;
        }
    }
}
