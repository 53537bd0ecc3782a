/*
 * Loads three 19-frame animation sequences for the left, middle and right parts, and caches them
 * in a single instance that LoadImages creates on its first call.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class LoadingImages
    {
        #region Fields

        private static LoadingImages instance;

        #endregion

        /// <summary>
        /// Returns the list object itself, so a caller that changes it changes it for every user of
        /// the cached instance.
        /// </summary>
        public List<Image> LoadingAnimationLeft
        {
            get { return loadingAnimationLeft; }
        }

        public List<Image> LoadingAnimationMiddle
        {
            get { return loadingAnimationMiddle; }
        }

        public List<Image> LoadingAnimationRight
        {
            get { return loadingAnimationRight; }
        }

        /// <summary>
        /// Each list always ends up with 19 entries in frame order. An entry is null when its file
        /// failed to load, so the count alone does not show that the frames exist.
        /// </summary>
        private List<Image> loadingAnimationLeft = new List<Image>();
        private List<Image> loadingAnimationMiddle = new List<Image>();
        private List<Image> loadingAnimationRight = new List<Image>();

        public LoadingImages()
        {
            // i runs from 0 to 18, and {0:00} pads it to two digits. So i = 7 gives
            // Graphics/LoadingAnimation/left07.png and i = 18 gives left18.png.
            for (int i = 0; i < 19; i++)
            {
                loadingAnimationLeft.Add(GeneralImages.LoadImage("Graphics/LoadingAnimation/left" + string.Format("{0:00}", i) + ".png"));
                loadingAnimationMiddle.Add(GeneralImages.LoadImage("Graphics/LoadingAnimation/middle" + string.Format("{0:00}", i) + ".png"));
                loadingAnimationRight.Add(GeneralImages.LoadImage("Graphics/LoadingAnimation/right" + string.Format("{0:00}", i) + ".png"));
            }
        }

        internal static LoadingImages LoadImages()
        {
            if (instance == null)
            {
                instance = new LoadingImages();
            }

            return instance;
        }
    }
}
