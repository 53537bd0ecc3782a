/*
 * Connects the map view's SketchEditor to the MapViewModel's selection-tool result.
 * StartDrawShapeAsync begins a sketch, and each geometry change creates or updates
 * SelectionToolResult and recalculates it in the configured measurement system. Changes to the
 * measurement settings in Configuration also trigger a recalculation. The SketchEditor is looked
 * up through ViewModel.View.MainMapView on every access, so event hookup depends on the view being
 * loaded when ViewModel is assigned. The constructor takes its view model from a new
 * ViewModelLocator's Main.
 */
using Esri.ArcGISRuntime.Geometry;
using Esri.ArcGISRuntime.UI;
using WelleLia.ArcGISMap.Controllers.Interfaces;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Helpers;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.ViewModels;
using WelleLia.CubeBrowser.Data.Configuration;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelleLia.ArcGISMap.Controllers
{
    public class ArcGisMapShapeDrawingController : IMapShapeDrawingController
    {
        private MapViewModel _viewModel;

        private MapConfiguration _configuration;

        public MapViewModel ViewModel
        {
            get => _viewModel;
            // SketchEditor is read through _viewModel, so unsubscribing before the assignment
            // detaches from the old view's editor, and subscribing after it attaches to the new
            // one. If the new view model has no loaded map view yet, no handler is attached.
            set
            {
                if (_viewModel != value)
                {
                    if (SketchEditor != null)
                    {
                        SketchEditor.GeometryChanged -= SketchEditorOnGeometryChanged;

                    }
                    _viewModel = value;

                    if (SketchEditor != null)
                    {
                        SketchEditor.GeometryChanged += SketchEditorOnGeometryChanged;
                    }
                }
            }
        }

        public MapConfiguration Configuration
        {
            get => _configuration;
            set
            {
                // The PropertyChanged subscription moves from the old configuration to the new
                // one, and null is accepted on either side.
                if (_configuration != value)
                {
                    if (_configuration != null)
                    {
                        _configuration.PropertyChanged -= ConfigurationOnPropertyChanged;
                    }

                    _configuration = value;
                    if (_configuration != null)
                    {
                        _configuration.PropertyChanged += ConfigurationOnPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Only changes to the measurement system or the decimal digits recalculate the current
        /// result, and ViewModel must be set when they arrive.
        /// </summary>
        private void ConfigurationOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == nameof(Configuration.MeasurementSystem) ||
                propertyChangedEventArgs.PropertyName == nameof(Configuration.MeasurementDecimalDigits))
            {
                ViewModel.SelectionToolResult?.Calculate(Configuration.MeasurementSystem);
            }
        }

        protected SketchEditor SketchEditor => ViewModel?.View?.MainMapView?.SketchEditor;

        /// <summary>
        /// Both commands are read from the current SketchEditor on each access, so they need a view
        /// model with a loaded map view.
        /// </summary>
        public ICommand CompleteDrawShapeCommand => SketchEditor.CompleteCommand;
        public ICommand CancelDrawShapeCommand => SketchEditor.CancelCommand;

        public ArcGisMapShapeDrawingController()
        {
            var viewModelLocator = new ViewModelLocator();
            ViewModel = viewModelLocator.Main;
        }

        public Task<Geometry> StartDrawShapeAsync(EGeometryType geometryType)
        {
            return SketchEditor.StartAsync(geometryType.ToSketchCreationMode(), true);
        }

        private void SketchEditorOnGeometryChanged(object sender, GeometryChangedEventArgs e)
        {
            // The first geometry change creates the result with the selected tool, or its default
            // when none is selected, and the configuration. Later changes keep that object and
            // only swap its geometry, and the result is recalculated every time.
            if (ViewModel.SelectionToolResult == null)
            {
                ViewModel.SelectionToolResult = new SelectionToolResult(e.NewGeometry, ViewModel.SelectedTool.GetValueOrDefault(), Configuration);
            }
            else
            {
                ViewModel.SelectionToolResult.SelectedGeometry = e.NewGeometry;
            }

            ViewModel.SelectionToolResult.Calculate(Configuration.MeasurementSystem);
        }
    }
}
