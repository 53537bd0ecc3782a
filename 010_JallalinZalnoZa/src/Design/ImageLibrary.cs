/*
 * Holds one shared instance of each image set in static properties, which stay null until
 * LoadLibrary fills them from each type's LoadImages. Design objects read these properties into
 * their own fields when they are constructed, as ItemDesign and SearchTreeDesign do, so
 * LoadLibrary must run before those designs are built. A design created earlier keeps the null it
 * read.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    class ImageLibrary
    {
        /// <summary>
        /// General is the instance SearchTreeDesign reads its checkbox images from.
        /// </summary>
        public static GeneralImages General { get; private set; }

        public static ToolStripImages ToolStripImages { get; private set; }

        public static ToolStripIcons ToolStripIcons { get; private set; }

        public static ProgressBarImages ProgressBarImages { get; private set; }

        public static TabImages Tab { get; private set; }

        public static SearchPanelImages SearchPanel { get; private set; }

        public static ChartViewImages ChartView { get; private set; }

        public static MapViewImages MapView { get; private set; }

        public static ItemImages ItemImages { get; private set; }

        public static ItemIcons ItemIcons { get; private set; }

        public static LoadingImages LoadingImages { get; private set; }

        public static DropDownImagesContextual DropDownImagesFixed { get; private set; }

        public static DropDownImagesContextual DropDownImagesContextual { get; private set; }

        public static FilterPanelImages FilterPanelImages { get; private set; }

        public static RibbonImagesFixed RibbonImagesFixed { get; private set; }

        public static RibbonImagesContextual RibbonImagesContextual { get; private set; }

        public static RibbonIcons RibbonIcons { get; private set; }

        /// <summary>
        /// Each call reassigns every property with whatever LoadImages returns; designs built
        /// before the call keep the values they read earlier.
        /// </summary>
        public static void LoadLibrary()
        {
            General = GeneralImages.LoadImages();
            ToolStripImages = ToolStripImages.LoadImages();
            ToolStripIcons = ToolStripIcons.LoadImages();
            ProgressBarImages = ProgressBarImages.LoadImages();
            Tab = TabImages.LoadImages();
            SearchPanel = SearchPanelImages.LoadImages();
            ChartView = ChartViewImages.LoadImages();
            MapView = MapViewImages.LoadImages();
            ItemIcons = ItemIcons.LoadImages();
            ItemImages = ItemImages.LoadImages();
            LoadingImages = LoadingImages.LoadImages();
            DropDownImagesFixed = DropDownImagesContextual.LoadImages();
            DropDownImagesContextual = DropDownImagesContextual.LoadImages();
            FilterPanelImages= FilterPanelImages.LoadImages();
            RibbonImagesContextual = RibbonImagesContextual.LoadImages();
            RibbonImagesFixed = RibbonImagesFixed.LoadImages();
            RibbonIcons = RibbonIcons.LoadImages();
        }

    }
}
