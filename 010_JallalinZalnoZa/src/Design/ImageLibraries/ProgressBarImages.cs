/*
 * Loads the progress bar pieces together with the same 19-frame animation files that LoadingImages
 * reads, and caches them in one instance created by the first LoadImages call. The frames here are
 * loaded separately, so they are distinct Image objects from those in LoadingImages. Most of the
 * bar image properties have setters. Because the instance is shared, an image assigned through a
 * setter is seen by every later caller of LoadImages.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class ProgressBarImages
    {
        #region Fields

        /// <summary>
        /// Bar pieces: left, right and middle each come with an F variant, plus a separate line
        /// image. Each one can be null if its file did not load.
        /// </summary>
        private Image left;
        private Image leftF;
        private Image right;
        private Image rightF;
        private Image middle;
        private Image middleF;
        private Image line;

        /// <summary>
        /// Null until the first LoadImages call.
        /// </summary>
        private static ProgressBarImages instance;

        /// <summary>
        /// Exposes the list object itself, so additions or removals by a caller affect every user
        /// of the shared instance.
        /// </summary>
        public List<Image> LoadingAnimationLeft
        {
            get { return loadingAnimationLeft; }
        }

        #endregion

        public Image LeftF
        {
            get { return leftF; }
            set { leftF = value; }
        }

        public Image Right
        {
            get { return right; }
            set { right = value; }
        }

        public Image RightF
        {
            get { return rightF; }
            set { rightF = value; }
        }

        public Image Middle
        {
            get { return middle; }
            set { middle = value; }
        }

        public Image MiddleF
        {
            get { return middleF; }
            set { middleF = value; }
        }

        public Image Line
        {
            get { return line; }
            set { line = value; }
        }

        public List<Image> LoadingAnimationMiddle
        {
            get { return loadingAnimationMiddle; }
        }

        public List<Image> LoadingAnimationRight
        {
            get { return loadingAnimationRight; }
        }

        private List<Image> loadingAnimationLeft = new List<Image>();
        private List<Image> loadingAnimationMiddle = new List<Image>();
        private List<Image> loadingAnimationRight = new List<Image>();

        public Image Left
        {
            get { return left; }
            set { left = value; }
        }

        /// <summary>
        /// Private, so instances come only through LoadImages.
        /// </summary>
        private ProgressBarImages()
        {
            left = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarLeft.png");
            leftF = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarLeftF.png");
            right = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarRight.png");
            rightF = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarRightF.png");
            middle = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarMiddle.png");
            middleF = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarMiddleF.png");
            line = GeneralImages.LoadImage("Graphics/ProgressBar/progressBarLine.png");

            // The same loop as in LoadingImages: i runs from 0 to 18 padded to two digits. Each
            // list therefore holds 19 entries, for example middle05.png at index 5.
            for (int i = 0; i < 19; i++)
            {
                loadingAnimationLeft.Add(GeneralImages.LoadImage("Graphics/LoadingAnimation/left" + string.Format("{0:00}", i) + ".png"));
                loadingAnimationMiddle.Add(GeneralImages.LoadImage("Graphics/LoadingAnimation/middle" + string.Format("{0:00}", i) + ".png"));
                loadingAnimationRight.Add(GeneralImages.LoadImage("Graphics/LoadingAnimation/right" + string.Format("{0:00}", i) + ".png"));
            }
        }

        internal static ProgressBarImages LoadImages()
        {
            if (instance == null)
            {
                instance = new ProgressBarImages();
            }

            return instance;
        }
    }
}
