// Stand-in for Esri.ArcGISRuntime.UI.Controls.MapView (ArcGIS Runtime SDK for .NET, not served):
// a plain WPF control that holds the map, overlays, sketch editor and scale; it draws nothing.
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Markup;
using Esri.ArcGISRuntime.Mapping;

[assembly: XmlnsDefinition("http://schemas.esri.com/arcgis/runtime/2013", "Esri.ArcGISRuntime.UI.Controls")]

namespace Esri.ArcGISRuntime.UI.Controls
{
    public class MapView : Control
    {
        public Map Map { get; set; }
        public ObservableCollection<GraphicsOverlay> GraphicsOverlays { get; } = new ObservableCollection<GraphicsOverlay>();
        public SketchEditor SketchEditor { get; set; } = new SketchEditor();
        public bool IsAttributionTextVisible { get; set; } = true;
        public double MapScale { get; private set; } = double.NaN;

        public Geometry.MapPoint Center { get; private set; }

        public Task<bool> SetViewpointScaleAsync(double scale)
        {
            MapScale = scale;
            return Task.FromResult(true);
        }

        public Task<bool> SetViewpointCenterAsync(Geometry.MapPoint center, double scale)
        {
            Center = center;
            MapScale = scale;
            return Task.FromResult(true);
        }
    }
}
