/*
 * Defines ribbon appearance as an abstract base plus two singleton variants, contextual and fixed.
 * The base constructor builds the button label font, the centred label format and a colour matrix
 * for disabled images. Each subclass's field initializers choose its image set and divider pen,
 * and its constructor fills the button text brushes. Because C# runs the base constructor before a
 * derived constructor body, buttonText already exists when the subclasses assign its brushes. Both
 * variants take their icons from the same ImageLibrary set.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;
using System.Drawing.Imaging;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    abstract class RibbonDesign
    {
        private RibbonIcons icons = ImageLibrary.RibbonIcons;
        internal RibbonIcons Icons { get { return icons; } }
        internal abstract RibbonImages Images { get; }

        /// <summary>
        /// Protected so that subclass constructors can set its brushes; the base constructor
        /// creates it with Arial 8 pt.
        /// </summary>
        protected TextElementMultiState buttonText;
        internal abstract TextElementMultiState ButtonText { get; }

        private StringFormat buttonLabelStringFormat;
        internal StringFormat ButtonLabelStringFormat { get { return buttonLabelStringFormat; } }

        /// <summary>
        /// Each subclass returns its own Pen, and in both variants the colour is (170, 170, 170).
        /// </summary>
        internal abstract Pen DividerPen { get; }

        private int ribbonHeight = 65;
        internal int RibbonHeight { get { return ribbonHeight; } }

        private int buttonPadding = 3;
        internal int ButtonPadding { get { return buttonPadding; } }

        private ElementPadding iconPadding = new ElementPadding(7, 0, 0, 0);
        internal ElementPadding IconPadding { get { return iconPadding; } }

        private int dividerPaddingHorizontal = 1;
        internal int DividerPaddingHorizontal { get { return dividerPaddingHorizontal; } }

        private int dividerPaddingVertical = 4;
        internal int DividerPaddingVertical
        {
            get { return dividerPaddingVertical; }
        }

        private ImageAttributes disabledImageAttributes;
        internal ImageAttributes DisabledImageAttributes { get { return disabledImageAttributes; } }

        internal RibbonDesign()
        {
            buttonText = new TextElementMultiState(new Font("Arial", 8f));
            buttonLabelStringFormat = new StringFormat();
            // Center alignment centres each label horizontally within the layout rectangle it is
            // drawn in.
            buttonLabelStringFormat.Alignment = StringAlignment.Center;

            // Only alpha is scaled. The fourth diagonal entry of the matrix below multiplies each
            // pixel's alpha by 0.3, while red, green and blue pass through unchanged. An opaque
            // pixel (alpha 255) comes out at about 76, so disabled images look faded.
            float transparency = 0.3f;
            ColorMatrix colorMatrix = new ColorMatrix(
            new float[][]
                {
                new float[] { 1, 0, 0, 0, 0 },
                new float[] { 0, 1, 0, 0, 0 },
                new float[] { 0, 0, 1, 0, 0 },
                new float[] { 0, 0, 0, transparency, 0 },
                new float[] { 0, 0, 0, 0, 1 }
                });
            disabledImageAttributes = new ImageAttributes();
            disabledImageAttributes.SetColorMatrix(colorMatrix);
        }
    }

    /// <summary>
    /// Takes its images from ImageLibrary.RibbonImagesContextual. Its brushes and pen match
    /// RibbonDesignFixed, so the two variants as shown differ only in their image set.
    /// </summary>
    class RibbonDesignContextual : RibbonDesign
    {
        private static RibbonDesignContextual instance;

        internal override RibbonImages Images { get { return images; } }
        internal override TextElementMultiState ButtonText { get { return buttonText; } }
        internal override Pen DividerPen { get { return dividerPen; } }

        private RibbonImages images = ImageLibrary.RibbonImagesContextual;
        private Pen dividerPen = new Pen(Color.FromArgb(170, 170, 170));

        private RibbonDesignContextual()
        {
            // Selected, MouseOver and MouseDown share the colour (80, 80, 80), but each gets its
            // own SolidBrush.
            buttonText.Standard = new SolidBrush(Color.FromArgb(110, 110, 110));
            buttonText.Selected = new SolidBrush(Color.FromArgb(80, 80, 80));
            buttonText.Disabled = new SolidBrush(Color.FromArgb(150, 150, 150));
            buttonText.MouseOver = new SolidBrush(Color.FromArgb(80, 80, 80));
            buttonText.MouseDown = new SolidBrush(Color.FromArgb(80, 80, 80));
        }

        /// <summary>
        /// Lazy singleton. The first call also runs the base constructor, which creates disabled
        /// ImageAttributes belonging to this instance alone.
        /// </summary>
        public static RibbonDesignContextual LoadDesign()
        {
            if (instance == null)
                instance = new RibbonDesignContextual();
            return instance;
        }
    }

    /// <summary>
    /// Keeps a separate singleton from RibbonDesignContextual, so each variant has its own
    /// buttonText, brushes, pen and disabled attributes.
    /// </summary>
    class RibbonDesignFixed : RibbonDesign
    {
        private static RibbonDesignFixed instance;

        internal override RibbonImages Images { get { return images; } }
        internal override TextElementMultiState ButtonText { get { return buttonText; } }
        internal override Pen DividerPen { get { return dividerPen; } }

        private RibbonImages images = ImageLibrary.RibbonImagesFixed;
        private Pen dividerPen = new Pen(Color.FromArgb(170, 170, 170));

        private RibbonDesignFixed()
        {
            buttonText.Standard = new SolidBrush(Color.FromArgb(110, 110, 110));
            buttonText.Selected = new SolidBrush(Color.FromArgb(80, 80, 80));
            buttonText.Disabled = new SolidBrush(Color.FromArgb(150, 150, 150));
            buttonText.MouseOver = new SolidBrush(Color.FromArgb(80, 80, 80));
            buttonText.MouseDown = new SolidBrush(Color.FromArgb(80, 80, 80));
        }

        /// <summary>
        /// The first call builds and caches the instance; later calls return it.
        /// </summary>
        public static RibbonDesignFixed LoadDesign()
        {
            if (instance == null)
                instance = new RibbonDesignFixed();
            return instance;
        }
    }
}
