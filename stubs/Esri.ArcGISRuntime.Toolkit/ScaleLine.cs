// Stand-in for Esri.ArcGISRuntime.Toolkit.UI.Controls.ScaleLine (ArcGIS Runtime Toolkit, not served):
// a plain WPF control bound to a map view; it draws nothing.
using System.Windows.Controls;
using Esri.ArcGISRuntime.UI.Controls;

namespace Esri.ArcGISRuntime.Toolkit.UI.Controls
{
    public class ScaleLine : Control
    {
        public MapView MapView { get; set; }
    }
}
