/*
 * Holds five icons for expand and collapse buttons, fields, folders and open folders, all loaded
 * through GeneralImages.LoadImage. LoadImages creates one instance on its first call and returns
 * that same instance afterwards. Any icon can be null if its file did not load.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class ItemIcons
    {
        #region Fields

        private System.Drawing.Image expand;
        private System.Drawing.Image collapse;
        private System.Drawing.Image field;
        private System.Drawing.Image folder;
        private System.Drawing.Image folderOpen;

        private static ItemIcons instance;

        #endregion

        public System.Drawing.Image Expand
        {
            get { return expand; }
        }

        public System.Drawing.Image Collapse
        {
            get { return collapse; }
        }

        public System.Drawing.Image Field
        {
            get { return field; }
        }

        public System.Drawing.Image Folder
        {
            get { return folder; }
        }

        public System.Drawing.Image FolderOpen
        {
            get { return folderOpen; }
        }

        /// <summary>
        /// The constructor is public, so code that calls it directly gets a separate instance that
        /// reloads the files, outside the cache kept by LoadImages.
        /// </summary>
        public ItemIcons()
        {
            // These load Graphics/Icons/btnExpand.png and btnCollapse.png, which are different
            // files from ImgExpand and ImgCollapse in GeneralImages.
            expand = GeneralImages.LoadImage("Graphics/Icons/btnExpand.png");
            collapse = GeneralImages.LoadImage("Graphics/Icons/btnCollapse.png");
            field = GeneralImages.LoadImage("Graphics/Icons/field.png");
            folder = GeneralImages.LoadImage("Graphics/Icons/folder.png");
            folderOpen = GeneralImages.LoadImage("Graphics/Icons/folderOpen.png");
        }

        internal static ItemIcons LoadImages()
        {
            if (instance == null)
            {
                instance = new ItemIcons();
            }

            return instance;
        }
    }
}
