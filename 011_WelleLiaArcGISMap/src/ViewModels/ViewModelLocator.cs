/*
 * Sets up the MvvmLight SimpleIoc container once and exposes view models as properties for XAML
 * bindings. The two map controllers are registered against their interfaces and the rest as
 * concrete types. SimpleIoc hands back one shared instance per type by default, so every consumer
 * that resolves ZoomCalculator or a view model gets the same object.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using WelleLia.ArcGISMap.Controllers;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.UI;
using WelleLia.ArcGISMap.UI.Chart;
using WelleLia.ArcGISMap.UI.Selectors;

namespace WelleLia.ArcGISMap.ViewModels
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            // Once a provider is set, further locator instances skip registration, so types are
            // never registered twice.
            if (ServiceLocator.IsLocationProviderSet)
            {
                return;
            }

            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<IMapController, ArcGisMapController>();
            SimpleIoc.Default.Register<IMapShapeDrawingController, ArcGisMapShapeDrawingController>();

            SimpleIoc.Default.Register<MapViewModel>();
            SimpleIoc.Default.Register<ZoomViewModel>();
            SimpleIoc.Default.Register<MapLayerViewModel>();
            SimpleIoc.Default.Register<PopUpViewModel>();
            SimpleIoc.Default.Register<PieChartCreator>();
            SimpleIoc.Default.Register<BarChartCreator>();
            SimpleIoc.Default.Register<PictureSymbolCreator>();
            SimpleIoc.Default.Register<LabelCreator>();
            SimpleIoc.Default.Register<PieStyleSelector>();
            SimpleIoc.Default.Register<BarStyleSelector>();
            SimpleIoc.Default.Register<ZoomCalculator>();

        }

        /// <summary>
        /// Each property resolves on every read but yields the same cached instance.
        /// </summary>
        public MapViewModel Main => SimpleIoc.Default.GetInstance<MapViewModel>();
        public ZoomViewModel Zoom => SimpleIoc.Default.GetInstance<ZoomViewModel>();
        public MapLayerViewModel MapLayer => SimpleIoc.Default.GetInstance<MapLayerViewModel>();
        public PopUpViewModel PopUp => SimpleIoc.Default.GetInstance<PopUpViewModel>();

        public static void Cleanup()
        {
        }
    }
}
