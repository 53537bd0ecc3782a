/*
 * Loads every image used to draw tabs, group containers and the tab window buttons once, in the
 * constructor, and exposes them through get-only properties. LoadImages caches one shared
 * instance, so callers using it share the same Image objects and file loading happens only on the
 * first call. Single images come from GeneralImages.LoadImage with a full file name. StateImages
 * are built either from a path without an extension or from three files that are loaded
 * explicitly.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    /// <summary>
    /// Holds the images used to draw the tabs
    /// </summary>
    internal class TabImages
    {
        /// <summary>
        /// Set on the first LoadImages call; nothing in this class clears it again.
        /// </summary>
        private static TabImages instance;

        /// <summary>
        /// Get-only auto-properties can be assigned only in the constructor, so the image set is
        /// fixed once the object exists.
        /// </summary>
        public Image ExclamationIcon { get; }

        public Image ExclamationIconDisabled { get; }

        public Image GroupContainerTopLeft { get; }

        public Image GroupContainerTopMiddle { get; }

        public Image GroupContainerTopRight { get; }

        public Image GroupContainerBottomMinimizedLeft { get; }

        public Image GroupContainerBottomMinimizedMiddle { get; }

        public Image GroupContainerBottomMinimizedRight { get; }

        public Image GroupContainerBottomMaximizedLeft { get; }

        public Image GroupContainerBottomMaximizedMiddle { get; }

        public Image GroupContainerBottomMaximizedRight { get; }

        public Image NewTabIcon { get; }

        public Image TabLayerSeperator { get; }

        public StateImages TabButton { get; }

        public StateImages NewTabLeft { get; }

        public StateImages NewTabMiddle { get; }

        public StateImages NewTabRight { get; }

        public StateImages TabLeft { get; }

        public StateImages TabMiddle { get; }

        public StateImages TabRight { get; }

        public StateImages TabOverflow { get; }

        public StateImages Maximize { get; }

        public StateImages Minimize { get; }

        public StateImages Close { get; }

        public StateImages DataViewChange { get; }

        /// <summary>
        /// Public, so code that calls new TabImages() directly gets a separate, freshly loaded set
        /// of images instead of the cached one from LoadImages.
        /// </summary>
        public TabImages()
        {
            ExclamationIcon = GeneralImages.LoadImage("Graphics/Icons/exclamation.png");
            ExclamationIconDisabled = GeneralImages.LoadImage("Graphics/Icons/exclamationX.png");
            GroupContainerTopLeft = GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerTopLeft.png");
            GroupContainerTopMiddle = GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerTopMiddle.png");
            GroupContainerTopRight = GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerTopRight.png");
            GroupContainerBottomMinimizedLeft =
                GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerBottomMinimizedLeft.png");
            GroupContainerBottomMinimizedMiddle =
                GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerBottomMinimizedMiddle.png");
            GroupContainerBottomMinimizedRight =
                GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerBottomMinimizedRight.png");
            GroupContainerBottomMaximizedLeft =
                GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerBottomMaximizedLeft.png");
            GroupContainerBottomMaximizedMiddle =
                GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerBottomMaximizedMiddle.png");
            GroupContainerBottomMaximizedRight =
                GeneralImages.LoadImage("Graphics/GroupContainer/groupContainerBottomMaximizedRight.png");

            NewTabIcon = GeneralImages.LoadImage("Graphics/Icons/newTabIcon.png");
            // These StateImages receive a path with no file extension, unlike the LoadImage calls
            // above, which name a .png file.
            NewTabLeft = new StateImages("Graphics/Tab/newTabLeft");
            NewTabMiddle = new StateImages("Graphics/Tab/newTabMiddle");
            NewTabRight = new StateImages("Graphics/Tab/newTabRight");

            TabLeft = new StateImages("Graphics/Tab/tabLeft");
            TabMiddle = new StateImages("Graphics/Tab/tabMiddle");
            TabRight = new StateImages("Graphics/Tab/tabRight");
            TabOverflow = new StateImages("Graphics/Tab/tabOverflow");

            TabButton = new StateImages("Graphics/Tab/tabLayerButton");
            TabLayerSeperator = GeneralImages.LoadImage("Graphics/Tab/tabLayerSeperator.png");

            // This three-image form receives the plain, O-suffixed and D-suffixed files in that
            // order, so the argument order must match the StateImages constructor's parameters.
            Maximize = new StateImages(GeneralImages.LoadImage("Graphics/Tab/maximize.png"),
                GeneralImages.LoadImage("Graphics/Tab/maximizeO.png"), GeneralImages.LoadImage("Graphics/Tab/maximizeD.png"));
            Minimize = new StateImages(GeneralImages.LoadImage("Graphics/Tab/minimize.png"),
                GeneralImages.LoadImage("Graphics/Tab/minimizeO.png"), GeneralImages.LoadImage("Graphics/Tab/minimizeD.png"));

            // Close takes its files from the Icons folder rather than the Tab folder, but keeps
            // the same plain, O, D order.
            Close = new StateImages(GeneralImages.LoadImage("Graphics/Icons/close.png"),
                GeneralImages.LoadImage("Graphics/Icons/closeO.png"), GeneralImages.LoadImage("Graphics/Icons/closeD.png"));

            DataViewChange = new StateImages("Graphics/Tab/viewChange");
        }

        internal static TabImages LoadImages()
        {
            // The ?? returns the cached instance when it is set; otherwise the assignment stores a
            // new TabImages and yields it, so only the first call pays the loading cost.
            return instance ?? (instance = new TabImages());
        }
    }
}
