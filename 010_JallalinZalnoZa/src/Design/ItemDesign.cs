/*
 * Keeps a single, lazily created set of drawing settings for items: the item images and icons,
 * tiled image attributes, the group text style, padding and indent. The images and icons are read
 * from ImageLibrary once, when the instance is first built, and keep those values afterwards.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Jallalin.ZalnoZa.Design
{
    class ItemDesign
    {
        private static ItemDesign instance;

        private ImageLibraries.ItemImages images = ImageLibrary.ItemImages;
        private ImageLibraries.ItemIcons icons = ImageLibrary.ItemIcons;
        private ImageAttributes attributes = new ImageAttributes();
        private TextElement groupText = new TextElement(new Font("Arial", 8.0f, FontStyle.Bold), Color.FromArgb(111, 128, 100));
        /// <summary>
        /// With the four-argument order this gives top 1, right 2, bottom 2 and left 2.
        /// </summary>
        private ElementPadding itemPadding = new ElementPadding(1, 2, 2, 2);
        private int levelIndent = 18;

        public ImageLibraries.ItemImages Images
        {
            get { return images; }
        }
        public ImageLibraries.ItemIcons Icons
        {
            get { return icons; }
        }

        internal ImageAttributes Attributes
        {
            get { return attributes; }
        }
        internal TextElement GroupText
        {
            get { return groupText; }
        }
        internal ElementPadding ItemPadding
        {
            get { return itemPadding; }
        }

        internal int LevelIndent
        {
            get { return levelIndent; }
        }
        /// <summary>
        /// Tile wrap mode makes images drawn with Attributes repeat past their edges instead of
        /// clamping.
        /// </summary>
        private ItemDesign()
        {
            attributes.SetWrapMode(WrapMode.Tile);
        }

        /// <summary>
        /// The first call builds the instance and later calls return the same object.
        /// </summary>
        internal static ItemDesign LoadDesign()
        {
            if (instance == null)
            {
                instance = new ItemDesign();
            }
            return instance;
        }
    }
}
