/*
 * Keeps a zoom slider value between 0 and ZoomCalculator.Steps in step with the map's scale. A
 * ZoomLimitCalculationMessage has to arrive first: it initializes the shared ZoomCalculator from
 * the minimum and maximum scale and broadcasts the slider range in a ZoomSetupMessage. A
 * ZoomScaleMessage turns a map scale into a step. The zoom commands and the ZoomIn and ZoomOut
 * messages move the step and set the map's viewpoint to the matching scale. View must be assigned
 * before any command runs, since both the checks and the zoom read View.MapView.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Commands;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.Views.Interfaces;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;

namespace WelleLia.ArcGISMap.ViewModels
{
    public class ZoomViewModel : ViewModelBase
    {
        private double _zoomValue;
        private ICommand _zoomInCommand;
        private ICommand _zoomOutCommand;

        public IZoomView View { get; set; }

        /// <summary>
        /// Resolved from the container on each access, so it is the same calculator that
        /// SetupZoomControl initialized.
        /// </summary>
        protected ZoomCalculator ZoomCalculator => SimpleIoc.Default.GetInstance<ZoomCalculator>();

        public double ZoomValue
        {
            get => _zoomValue;
            set
            {
                // Raises the change on every set, even when the value is unchanged.
                _zoomValue = value;
                RaisePropertyChanged("ZoomValue");
            }
        }
        
        /// <summary>
        /// Each command or zoom message moves the zoom by one whole step, or less where the range
        /// 0 to ZoomCalculator.Steps ends.
        /// </summary>
        private static double LargeChange => 1;

        public ZoomViewModel()
        {
            Messenger.Default.Register<ZoomLimitCalculationMessage>(this, ZoomLimitCalculationMessageHandler);
            Messenger.Default.Register<ZoomScaleMessage>(this, ZoomScaleMessageHandler);
            Messenger.Default.Register<ZoomInMessage>(this, message =>
            {
                // Messages go through CanExecute, so a zoom request at a range limit or on a
                // disabled map does nothing.
                if (ZoomInCommand.CanExecute(message))
                {
                    ZoomInCommand.Execute(message);
                }
            });
            Messenger.Default.Register<ZoomOutMessage>(this, message =>
            {
                if (ZoomOutCommand.CanExecute(message))
                {
                    ZoomOutCommand.Execute(message);
                }
            });
        }

        /// <summary>
        /// Created lazily on first read and then reused; CanExecute blocks zooming in once
        /// ZoomValue reaches Steps.
        /// </summary>
        public ICommand ZoomInCommand => _zoomInCommand ?? (_zoomInCommand = new DelegateCommand(() => ZoomIn(LargeChange),
                                                  () => View.MapView != null && View.MapView.IsEnabled
                                                                             && ZoomValue < ZoomCalculator.Steps));
        public ICommand ZoomOutCommand => _zoomOutCommand ?? (_zoomOutCommand = new DelegateCommand(() => ZoomOut(LargeChange),
                                                   () => View.MapView != null && View.MapView.IsEnabled
                                                                              && ZoomValue > 0));
        
        private void ZoomIn(double? zoom)
        {
            // Clamped at the top, e.g. with Steps 10, a value of 9.5 plus 1 gives Min(10.5, 10) =
            // 10.
            ZoomValue = Math.Min(ZoomValue + zoom.GetValueOrDefault(), ZoomCalculator.Steps);
            RecalculateMapScaleAndSetViewpoint();
        }

        private void ZoomOut(double? zoom)
        {
            // Clamped at the bottom, e.g. 0.4 minus 1 gives Max(-0.6, 0) = 0.
            ZoomValue = Math.Max(ZoomValue - zoom.GetValueOrDefault(), 0);
            RecalculateMapScaleAndSetViewpoint();
        }
        
        private void ZoomLimitCalculationMessageHandler(ZoomLimitCalculationMessage message)
        {
            SetupZoomControl(message.MinScale, message.MaxScale);
        }


        private void SetupZoomControl(double minScale, double maxScale)
        {
            // A scale within 0.0001 of zero, e.g. 0.00005, throws before the calculator is changed
            // or the range is sent.
            if (Math.Abs(minScale) < 0.0001 || Math.Abs(maxScale) < 0.0001)
            {
                throw new ArgumentNullException("minScale or maxScale cannot be zero.");
            }
            ZoomCalculator.Initialize(minScale, maxScale);

            var setupMessage = new ZoomSetupMessage
            {
                Minimum = 0,
                Maximum = ZoomCalculator.Steps
            };

            // Listeners use Minimum 0 and Maximum Steps as the slider range.
            Messenger.Default.Send(setupMessage);
        }
        
        private void ZoomScaleMessageHandler(ZoomScaleMessage message)
        {
            RecalculateZoomValue(message.MapScale);
        }
        
        private void RecalculateZoomValue(double mapScale)
        {
            // Only the step is updated here; the viewpoint is not set again, so a scale reported
            // by the map is not pushed back to it.
            ZoomValue = ZoomCalculator.IdentifyZoomStep(mapScale);
        }
        
        private void RecalculateMapScaleAndSetViewpoint()
        {
            var scale = ZoomCalculator.CalculateScale(ZoomValue);
            // The returned task is not awaited, so the method returns before the map finishes
            // changing scale.
            View.MapView.SetViewpointScaleAsync(scale);
        }
    }
}
