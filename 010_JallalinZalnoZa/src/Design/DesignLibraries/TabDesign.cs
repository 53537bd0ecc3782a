/*
 * Gathers the tab visuals: images, font, text and background brushes, border pens, toolbar size,
 * text padding and a small loading animation. LoadDesign creates one instance and shares it. The
 * constructor replaces the font set by the initializer and tries to load the animation, tolerating
 * a failure there.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;
using WelleLia.CubeBrowser.Helpers;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class TabDesign
    {
        private static TabDesign instance;

        private TabImages images;
        public TabImages Images
        {
            get { return images; }
        }


        /// <summary>
        /// The constructor replaces this with an 8 pt Arial, so Font never returns this 9 pt
        /// object.
        /// </summary>
        private Font font = new Font("Arial", 9f);
        public Font Font
        {
            get { return font; }
        }

        private Brush activeBrush;
        public Brush ActiveBrush
        {
            get { return activeBrush; }
        }

        private Brush inactiveBrush;
        public Brush InactiveBrush
        {
            get { return inactiveBrush; }
        }

        private Brush activeBackgroundBrush;
        public Brush ActiveBackgroundBrush
        {
            get { return activeBackgroundBrush; }
        }

        private Pen groupContainerBorder;
        public Pen GroupContainerBorder
        {
            get { return groupContainerBorder; }
        }

        private Pen tabPanelBorder;
        public Pen TabPanelBorder
        {
            get { return tabPanelBorder; }
        }

        private Pen tabPanelInnerBorder;
        public Pen TabPanelInnerBorder
        {
            get { return tabPanelInnerBorder; }
        }

        private int toolBarHeight = 65;
        public int ToolBarHeight
        {
            get { return toolBarHeight; }
        }

        private int toolBarPadding = 3;
        public int ToolBarPadding
        {
            get { return toolBarPadding; }
        }

        private ElementPadding textPadding;
        public ElementPadding TextPadding
        {
            get { return textPadding; }
        }

        /// <summary>
        /// Has a setter, so any code holding the shared instance can swap the animation for every
        /// other user of TabDesign.
        /// </summary>
        private AnimationPlayer smallLoading;
        internal AnimationPlayer SmallLoading
        {
            get { return smallLoading; }
            set { smallLoading = value; }
        }

        private TabDesign() 
        {
            images = ImageLibrary.Tab;
            font = new Font("Arial", 8f);
            activeBrush = new SolidBrush(Color.FromArgb(70, 70, 70));
            inactiveBrush = new SolidBrush(Color.FromArgb(98, 98, 98));
            activeBackgroundBrush = new SolidBrush(Color.FromArgb(245, 245, 245));
            // All three border pens are 1 unit wide. The group container border is the only tinted
            // one; the other two are greys (192 and 130).
            groupContainerBorder = new Pen(Color.FromArgb(175, 197, 210), 1f);
            tabPanelBorder = new Pen(Color.FromArgb(192, 192, 192), 1f);
            tabPanelInnerBorder = new Pen(Color.FromArgb(130, 130, 130), 1f);
            textPadding = new ElementPadding(2, 5);
            // Any exception from AnimationPlayer is swallowed and smallLoading stays null. The
            // rest of the design still loads, so users of SmallLoading must allow for null.
            try
            {
                smallLoading = new AnimationPlayer("Graphics/LoadingAni/loadingSmall", 50, 51);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Lazy singleton. The animation load is tried only once, on the first call, and is not
        /// retried if it failed.
        /// </summary>
        public static TabDesign LoadDesign()
        {
            if (instance == null)
                instance = new TabDesign();
            return instance;
        }
    }
}
