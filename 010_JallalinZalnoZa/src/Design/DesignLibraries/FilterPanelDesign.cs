/*
 * Holds the filter panel's fixed paddings, tab font and tab text colours, created once and shared
 * through LoadDesign. The paddings, leading and font come from field initializers. The constructor
 * then takes the image set from ImageLibrary and sets the two tab colours.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class FilterPanelDesign
    {
        private static FilterPanelDesign instance;

        private FilterPanelImages images;
        public FilterPanelImages Images
        {
            get { return images; }
        }

        private ElementPadding panelPadding = new ElementPadding(0, 1, 0, 4);
        internal ElementPadding PanelPadding
        {
            get { return panelPadding; }
        }

        private ElementPadding buttonPadding = new ElementPadding(0, 3, 3, 0);
        internal ElementPadding ButtonPadding
        {
            get { return buttonPadding; }
        }

        private ElementPadding iconPadding = new ElementPadding(5, 0, 0, 4);
        internal ElementPadding IconPadding
        {
            get { return iconPadding; }
        }

        private ElementPadding textPadding = new ElementPadding(13, 0, 2, 2);
        internal ElementPadding TextPadding
        {
            get { return textPadding; }
        }

        private int fieldMemberLeading = 5;
        internal int FieldMemberLeading
        {
            get { return fieldMemberLeading; }
        }

        /// <summary>
        /// A single Font object serves every caller of the shared instance.
        /// </summary>
        private Font tabFont = new Font("Arial", 9f, FontStyle.Regular);
        internal Font TabFont
        {
            get { return tabFont; }
        }

        private Color tabForegroundColor;
        internal Color TabForegroundColor
        {
            get { return tabForegroundColor; }
        }

        /// <summary>
        /// Selected tabs use a darker grey (90, 90, 90) than unselected ones (117, 117, 117), since
        /// lower equal RGB values are darker.
        /// </summary>
        private Color selectedTabForegroundColor;
        internal Color SelectedTabForegroundColor
        {
            get { return selectedTabForegroundColor; }
        }


        private FilterPanelDesign()
        {
            images = ImageLibrary.FilterPanelImages;
            tabForegroundColor = Color.FromArgb(117, 117, 117);
            selectedTabForegroundColor = Color.FromArgb(90, 90, 90);
        }

        /// <summary>
        /// The first call runs the private constructor and later calls return the cached instance,
        /// so ImageLibrary.FilterPanelImages is read only once.
        /// </summary>
        public static FilterPanelDesign LoadDesign()
        {
            if (instance == null)
                instance = new FilterPanelDesign();
            return instance;
        }
    }
}
