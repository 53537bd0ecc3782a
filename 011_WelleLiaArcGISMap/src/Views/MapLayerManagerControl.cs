/*
 * Builds the layer manager's XAML content; the hosting map control assigns its data context.
 */
using WelleLia.ArcGISMap.ViewModels;
using System.Windows;

namespace WelleLia.ArcGISMap.Views
{
    /// <summary>
    /// Interaction logic for MapLayerManager
    /// </summary>
    public partial class MapLayerManagerControl
    {
        public MapLayerManagerControl()
        {
            InitializeComponent();
        }
    }
}
