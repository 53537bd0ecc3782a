/*
 * Defines the quick-find box: bold 8 pt title and description text, their paddings, the
 * description background brush and the filter box size. A single instance is built on the first
 * call to LoadDesign and shared afterwards. Only the two TextElement values are created in the
 * constructor; the rest come from field initializers.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class QuickFindDesign
    {
        private static QuickFindDesign instance;

        private TextElement title;
        internal TextElement Title
        {
            get { return title; }
        }

        private ElementPadding titlePadding = new ElementPadding(6, 5);
        internal ElementPadding TitlePadding
        {
            get { return titlePadding; }
        }

        private TextElement description;
        internal TextElement Description
        {
            get { return description; }
        }

        private ElementPadding descriptionPadding = new ElementPadding(2, 6);
        internal ElementPadding DescriptionPadding
        {
            get { return descriptionPadding; }
        }

        /// <summary>
        /// One SolidBrush of (235, 169, 74), shared by every caller of the instance.
        /// </summary>
        private SolidBrush descriptionBackBrush = new SolidBrush(Color.FromArgb(235, 169, 74));
        internal SolidBrush DescriptionBackBrush
        {
            get { return descriptionBackBrush; }
        }

        /// <summary>
        /// A fixed 20; nothing in this class ties it to the height of the description font.
        /// </summary>
        private int descriptionBoxHeight = 20;
        internal int DescriptionBoxHeight
        {
            get { return descriptionBoxHeight; }
        }

        private ElementPadding filterBoxPadding = new ElementPadding(3, 3);
        internal ElementPadding FilterBoxPadding
        {
            get { return filterBoxPadding; }
        }

        private int filterBoxWidth = 70;
        internal int FilterBoxWidth
        {
            get { return filterBoxWidth; }
        }

        private QuickFindDesign()
        {
            title = new TextElement(new Font("Arial", 8f, FontStyle.Bold), Color.FromArgb(90, 90, 90));
            // Description text is White, while Title is grey (90, 90, 90). Each gets its own new
            // Font object of the same bold 8 pt Arial.
            description = new TextElement(new Font("Arial", 8f, FontStyle.Bold), Color.White);
        }

        public static QuickFindDesign LoadDesign()
        {
            if (instance == null)
                instance = new QuickFindDesign();
            return instance;
        }
    }
}
