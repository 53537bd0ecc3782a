/*
 * Holds the shared general-purpose images and supplies LoadImage, the helper that the other image
 * libraries in this folder use to read picture files. The images load once, on the first read of
 * Instance or the first call to LoadImages, and the same object is returned afterwards. LoadImage
 * returns null instead of throwing when a file is missing or fails to load.
 */
using System.Drawing;
using WelleLia.FileControl;
using System;
using System.IO;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class GeneralImages
    {
        /// <summary>
        /// Cache created lazily by Instance. It stays null until first access.
        /// </summary>
        private static GeneralImages instance;

        #region Properties

        internal ImageCollection Checkbox { get; }

        internal ImageCollection RadioButton { get; }

        public Image CheckBoxUnchecked { get; }

        public Image CheckBoxChecked { get; }

        public Image ImgExpand { get; }

        public Image ImgCollapse { get; }

        public Image MpArrowRight { get; }

        public Image MpArrowDown { get; }

        public Image LoginIcon { get; }

        public Image WarningIcon { get; }

        public Image UpdateIcon { get; }

        #endregion

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private GeneralImages()
        {
            CheckBoxUnchecked = LoadImage("Graphics/Icons/checkBoxUnchecked.png");
            CheckBoxChecked = LoadImage("Graphics/Icons/checkBoxChecked.png");
            // Checkbox and RadioButton are given path prefixes without an extension, which
            // ImageCollection receives as they are.
            Checkbox = new ImageCollection("Graphics/Icons/checkbox");
            RadioButton = new ImageCollection("Graphics/Icons/radio");
            ImgExpand = LoadImage("Graphics/btn_expand.png");
            ImgCollapse = LoadImage("Graphics/btn_collapse.png");
            MpArrowRight = LoadImage("Graphics/MousePointers/mpArrowRight.png");
            MpArrowDown = LoadImage("Graphics/MousePointers/mpArrowDown.png");
            LoginIcon = LoadImage("Graphics/Startup/loginIcon.png");
            UpdateIcon = LoadImage("Graphics/Startup/updateIcon.png");
            WarningIcon = LoadImage("Graphics/Icons/warning.png");
        }

        /// <summary>
        /// Same as reading Instance: both return the cached object.
        /// </summary>
        public static GeneralImages LoadImages()
        {
            return Instance;
        }

        internal static GeneralImages Instance
        {
            get { return instance ?? (instance = new GeneralImages()); }
        }

        /// <summary>
        /// Resolves imagePath against FilePath.ProgramFolder, so Graphics/Icons/warning.png becomes
        /// that folder joined with the relative path. Returns null when the file does not exist or
        /// when Image.FromFile throws, for example on an unreadable or invalid image.
        /// </summary>
        internal static Image LoadImage(string imagePath)
        {
            Image result = null;
            try
            {
                if (File.Exists(Path.Combine(FilePath.ProgramFolder, imagePath)))
                {
                    // Image.FromFile keeps the file open for as long as the returned Image exists.
                    result = Image.FromFile(Path.Combine(FilePath.ProgramFolder, imagePath));
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }
    }
}
