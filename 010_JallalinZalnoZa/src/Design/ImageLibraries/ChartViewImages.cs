/*
 * Loads seven chart-view images in the constructor and exposes them through read-only properties:
 * two chart-type images, one drawing image and four chart icons. LoadImages builds a new instance
 * on every call, so every call loads all seven files again and nothing is cached here.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class ChartViewImages
    {
        // Images
        protected Image chartDrawing;

        /// <summary>
        /// The two chart-type images are read from Graphics/ChartView. They are assigned first in
        /// the constructor, ahead of chartDrawing.
        /// </summary>
        protected Image chartTypeStackedChart;
        protected Image chartTypeColumnChart;

        /// <summary>
        /// The four icons are read from Graphics/Icons/chart rather than the ChartView folder.
        /// </summary>
        protected Image chartIconExclamation;
        protected Image chartIconQuestion;
        protected Image chartIconPlus;
        protected Image chartIconPercentage;

        // Properties
        public Image ChartDrawing
        {
            get { return chartDrawing; }
        }

        public Image ChartTypeStackedChart
        {
            get { return chartTypeStackedChart; }
        }

        public Image ChartTypeColumnChart
        {
            get { return chartTypeColumnChart; }
        }

        public Image ChartIconExclamation
        {
            get { return chartIconExclamation; }
        }

        public Image ChartIconQuestion
        {
            get { return chartIconQuestion; }
        }

        public Image ChartIconPlus
        {
            get { return chartIconPlus; }
        }

        public Image ChartIconPercentage
        {
            get { return chartIconPercentage; }
        }

        // Constructors
        public ChartViewImages()
        {
            // Each path is a relative string handed to GeneralImages.LoadImage, so moving a file
            // means editing the matching string here.
            chartTypeStackedChart = GeneralImages.LoadImage("Graphics/ChartView/chartTypeStackedChart.png");
            chartTypeColumnChart = GeneralImages.LoadImage("Graphics/ChartView/chartTypeColumnChart.png");
            chartDrawing = GeneralImages.LoadImage("Graphics/ChartView/drawingChart.png");

            chartIconExclamation = GeneralImages.LoadImage("Graphics/Icons/chart/exclamation.png");
            chartIconQuestion = GeneralImages.LoadImage("Graphics/Icons/chart/questionmark.png");
            chartIconPlus = GeneralImages.LoadImage("Graphics/Icons/chart/plus.png");
            chartIconPercentage = GeneralImages.LoadImage("Graphics/Icons/chart/percentage.png");
        }

        // Methods
        public static ChartViewImages LoadImages()
        {
            return new ChartViewImages();
        }
    }
}
