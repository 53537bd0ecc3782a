/*
 * Contract for interactive shape drawing on the map. It holds a map view model and a
 * configuration, and starts drawing a chosen geometry type asynchronously, yielding a Geometry. It
 * also exposes commands named for completing and cancelling the drawing.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Esri.ArcGISRuntime.Geometry;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.CubeBrowser.Data.Configuration;

namespace WelleLia.ArcGISMap.Controllers.Interfaces
{
    public interface IMapShapeDrawingController
    {
        MapViewModel ViewModel { get; set; }
        MapConfiguration Configuration { get; set; }
        ICommand CompleteDrawShapeCommand { get; }
        ICommand CancelDrawShapeCommand { get; }
        Task<Geometry> StartDrawShapeAsync(EGeometryType shape);
    }
}
