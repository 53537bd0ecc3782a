/*
 * Converts between map scales and zoom steps, each step halving the scale from the minimum scale;
 * Initialize must run first.
 */
using System;

namespace WelleLia.ArcGISMap.Models
{
    public class ZoomCalculator
    {
        private const double ZOOM_CALCULATION_STEP = 0.5;
        private double _zoomMinScale;
        public double Steps { get; private set; }

        public void Initialize(double minScale, double maxScale)
        {
            _zoomMinScale = minScale;
            var scaleDivider = maxScale / minScale;
            // For minScale 1,000,000 and maxScale 125,000 the ratio 0.125 has log base 0.5 of 3,
            // so Steps is 3; ratios of 1 or more fall back to 1.
            var stepsWitSpecifiedSteps = Math.Ceiling(Math.Log(scaleDivider, ZOOM_CALCULATION_STEP));
            Steps = stepsWitSpecifiedSteps > 0 ? stepsWitSpecifiedSteps : 1;
        }

        public double IdentifyZoomStep(double scale)
        {
            return Math.Log(scale / _zoomMinScale, ZOOM_CALCULATION_STEP);
        }

        public double CalculateScale(double zoomStep)
        {
            return _zoomMinScale * Math.Pow(ZOOM_CALCULATION_STEP, zoomStep);
        }
    }
}
