/*
 * Loads the filter panel's images from files under the program folder and exposes them through
 * read-only getters. The constructor fills every field once. The three tab images and two
 * range-handle images are StateImages built from a path prefix with no extension, and the others
 * come from GeneralImages.LoadImage with full .png paths. No field is reassigned after
 * construction, so an instance is a fixed set of images. LoadImages builds a new instance on each
 * call, so each call reads all these files from disk again and returns images that are separate
 * from those of earlier calls.
 */
using System.Drawing;
using System.Windows.Forms;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    /// <summary>
    /// Unlike most of the image libraries in this folder, it keeps no cached instance of itself.
    /// </summary>
    internal class FilterPanelImages
    {
        #region Fields

        /// <summary>
        /// Tab pieces stacked as top, middle and bottom. Each is a StateImages created from a path
        /// prefix rather than a single Image.
        /// </summary>
        private StateImages filterTabTop;
        private StateImages filterTabMiddle;
        private StateImages filterTabBottom;

        /// <summary>
        /// Filter icons loaded through GeneralImages.LoadImage. Any of them is null when its file
        /// is missing or cannot be read, so drawing code has to allow for null.
        /// </summary>
        private Image filterIconValid;
        private Image filterIconOne;
        private Image filterIconFew;
        private Image filterIconInvalid;
        private Image filterIconDisabled;

        /// <summary>
        /// Handle images for the range dragger, built like the tab images from a prefix under
        /// Graphics/FilterPanel/RangeDragger.
        /// </summary>
        private StateImages rangeHandleTop;
        private StateImages rangeHandleBottom;

        /// <summary>
        /// Track pieces of the range dragger. Like the icons, each one can be null if its file did
        /// not load.
        /// </summary>
        private Image rangeTrackTop;
        private Image rangeTrackMiddle;
        private Image rangeTrackBottom;
        private Image rangeTrackActive;
        private Image rangeTrackInactive;

        /// <summary>
        /// Clear icons for everything, for filters only and for items only, each from its own file
        /// in Graphics/Icons.
        /// </summary>
        private Image clearAll;
        private Image clearFilters;
        private Image clearItems;

        private Image settingsFilter;

        #endregion

        public StateImages FilterTabTop
        {
            get { return filterTabTop; }
        }

        public StateImages FilterTabMiddle
        {
            get { return filterTabMiddle; }
        }

        public StateImages FilterTabBottom
        {
            get { return filterTabBottom; }
        }

        public Image FilterIconValid
        {
            get { return filterIconValid; }
        }

        public Image FilterIconOne
        {
            get { return filterIconOne; }
        }

        public Image FilterIconFew
        {
            get { return filterIconFew; }
        }

        public Image FilterIconInvalid
        {
            get { return filterIconInvalid; }
        }

        public Image FilterIconDisabled
        {
            get { return filterIconDisabled; }
        }

        public StateImages RangeHandleTop
        {
            get { return rangeHandleTop; }
        }

        public StateImages RangeHandleBottom
        {
            get { return rangeHandleBottom; }
        }

        public Image RangeTrackTop
        {
            get { return rangeTrackTop; }
        }

        public Image RangeTrackMiddle
        {
            get { return rangeTrackMiddle; }
        }

        public Image RangeTrackBottom
        {
            get { return rangeTrackBottom; }
        }

        public Image RangeTrackActive
        {
            get { return rangeTrackActive; }
        }

        public Image RangeTrackInactive
        {
            get { return rangeTrackInactive; }
        }

        public Image ClearAll
        {
            get { return clearAll; }
        }

        public Image ClearFilters
        {
            get { return clearFilters; }
        }

        public Image ClearItems
        {
            get { return clearItems; }
        }

        public Image SettingsFilter
        {
            get { return settingsFilter; }
        }

        /// <summary>
        /// The order of these assignments does not matter: each load is independent, and a failed
        /// one leaves only its own field null.
        /// </summary>
        public FilterPanelImages()
        {
            // The tab images come from Graphics/SearchTab, not from the FilterPanel folder that
            // the range dragger uses.
            filterTabBottom = new StateImages("Graphics/SearchTab/searchTabBottom");
            filterTabMiddle = new StateImages("Graphics/SearchTab/searchTabMiddle");
            filterTabTop = new StateImages("Graphics/SearchTab/searchTabTop");

            // Full file names with the .png extension are passed here, because LoadImage joins the
            // given path directly onto the program folder.
            filterIconValid = GeneralImages.LoadImage("Graphics/Icons/filter.png");
            filterIconOne = GeneralImages.LoadImage("Graphics/Icons/filterOne.png");
            filterIconFew = GeneralImages.LoadImage("Graphics/Icons/filterFew.png");
            filterIconInvalid = GeneralImages.LoadImage("Graphics/Icons/filterInvalid.png");
            filterIconDisabled = GeneralImages.LoadImage("Graphics/Icons/filterDisabled.png");

            rangeHandleTop = new StateImages("Graphics/FilterPanel/RangeDragger/rangeHandleTop");
            rangeHandleBottom = new StateImages("Graphics/FilterPanel/RangeDragger/rangeHandleBottom");

            rangeTrackTop = GeneralImages.LoadImage("Graphics/FilterPanel/RangeDragger/rangeTrackTop.png");
            rangeTrackMiddle = GeneralImages.LoadImage("Graphics/FilterPanel/RangeDragger/rangeTrackMiddle.png");
            rangeTrackBottom = GeneralImages.LoadImage("Graphics/FilterPanel/RangeDragger/rangeTrackBottom.png");
            rangeTrackActive = GeneralImages.LoadImage("Graphics/FilterPanel/RangeDragger/rangeTrackActive.png");
            rangeTrackInactive = GeneralImages.LoadImage("Graphics/FilterPanel/RangeDragger/rangeTrackInactive.png");

            clearAll = GeneralImages.LoadImage("Graphics/Icons/clear.png");
            clearFilters = GeneralImages.LoadImage("Graphics/Icons/clearFilters.png");
            clearItems = GeneralImages.LoadImage("Graphics/Icons/clearItems.png");

            settingsFilter = GeneralImages.LoadImage("Graphics/Icons/settingsFilter.png");
        }

        /// <summary>
        /// Returns a fresh instance each time, not a shared one. A caller that wants to avoid
        /// repeated disk reads has to keep the result itself.
        /// </summary>
        public static FilterPanelImages LoadImages()
        {
            return new FilterPanelImages();
        }
    }
}
