/*
 * Defines table view drawing: fonts, string formats for cells, headers and members, brushes for
 * the background and for header and member states, expand and collapse images, two arrow cursors
 * and a highlight brush. The constructor creates the brushes, takes images from
 * ImageLibrary.General, turns two of them into cursors and configures the three formats.
 * LoadDesign caches one instance. The constructor is public, though, so other code can still build
 * separate instances with their own objects.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class TableViewDesign
    {
        private Font headerFont = new Font("Arial", 8f);
        public Font HeaderFont
        {
            get { return headerFont; }
        }
        private Font convFont = new Font("Arial", 6f);
        public Font ConvFont
        {
            get { return convFont; }
        }

        private StringFormat headerFormat = new StringFormat();
        public StringFormat HeaderFormat
        {
            get { return headerFormat; }
        }

        private Brush backgroundBrush;
        public Brush BackgroundBrush
        {
            get { return backgroundBrush; }
        }

        private Brush headerBack;
        public Brush HeaderBack
        {
            get { return headerBack; }
        }

        private Brush headerSelectedBack;
        public Brush HeaderSelectedBack
        {
            get { return headerSelectedBack; }
        }

        private Brush headerText;
        public Brush HeaderText
        {
            get { return headerText; }
        }


        private Font cellFont = new Font("Arial", 9f);
        public Font CellFont
        {
            get { return headerFont; }
        }

        private StringFormat cellFormat = new StringFormat();
        public StringFormat CellFormat
        {
            get { return cellFormat; }
        }

        private Brush cellBack;
        public Brush CellBack
        {
            get { return cellBack; }
        }

        private StringFormat memberFormat = new StringFormat();
        public StringFormat MemberFormat
        {
            get { return memberFormat; }
        }

        private Brush memberBack;
        public Brush MemberBack
        {
            get { return memberBack; }
        }

        private Brush memberSelectedBack;
        public Brush MemberSelectedBack
        {
            get { return memberSelectedBack; }
        }

        private Brush memberContainSelectionBack;
        public Brush MemberContainSelectionBack
        {
            get { return memberContainSelectionBack; }
        }

        private Brush memberTotalBack;
        public Brush MemberTotalBack
        {
            get { return memberTotalBack; }
        }
        private Brush memberText;
        public Brush MemberText
        {
            get { return memberText; }
        }


        private Brush memberTextHint;
        public Brush MemberTextHint
        {
            get { return memberTextHint; }
        }

        /// <summary>
        /// Protected fields, filled once in the constructor from ImageLibrary.General.
        /// </summary>
        protected Image imgExpand;
        public Image ImgExpand
        {
            get { return imgExpand; }
        }

        protected Image imgCollapse;
        public Image ImgCollapse
        {
            get { return imgCollapse; }
        }

        /// <summary>
        /// Cursors built in the constructor from ImageLibrary.General images.
        /// </summary>
        protected Cursor mpArrowRight;
        public Cursor MpArrowRight
        {
            get { return mpArrowRight; }
        }

        protected Cursor mpArrowDown;
        public Cursor MpArrowDown
        {
            get { return mpArrowDown; }
        }

        private int marginOverTable = 1;
        public int MarginOverTable
        {
            get { return marginOverTable; }
        }

        private Brush selectedMatchBrush;
        public Brush SelectedMatchBrush
        {
            get { return selectedMatchBrush; }
        }

     
        public TableViewDesign()
        {
            // Selected members and selected headers share the colour (95, 140, 166), but each has
            // its own brush.
            memberBack = new SolidBrush(Color.FromArgb(219, 229, 241));
            memberSelectedBack = new SolidBrush(Color.FromArgb(95, 140, 166));
            memberTotalBack = new SolidBrush(Color.FromArgb(184, 204, 228));
            memberContainSelectionBack = new SolidBrush(Color.FromArgb(245, 199, 149));
            headerBack = new SolidBrush(Color.FromArgb(241, 245, 249));
            headerSelectedBack = new SolidBrush(Color.FromArgb(95, 140, 166));
            headerText = new SolidBrush(Color.FromArgb(90, 90, 90));
            cellBack = new SolidBrush(Color.FromArgb(240, 240, 240));
            memberText = new SolidBrush(Color.FromArgb(0, 0, 0));
            memberTextHint = new SolidBrush(Color.FromArgb(100, 100, 100));
            backgroundBrush = new SolidBrush(Color.FromArgb(238, 238, 238));

            imgExpand = ImageLibrary.General.ImgExpand;
            imgCollapse = ImageLibrary.General.ImgCollapse;

            // Each arrow image is wrapped in a new Bitmap and converted to an icon handle with
            // GetHicon, and that handle gives the cursor its shape.
            mpArrowRight = new Cursor(new Bitmap(ImageLibrary.General.MpArrowRight).GetHicon());
            mpArrowDown = new Cursor(new Bitmap(ImageLibrary.General.MpArrowDown).GetHicon());

            // Far alignment right-aligns cell text in left-to-right layout, centred vertically.
            // NoWrap keeps the text on one line, and StringTrimming.None adds no ellipsis when it
            // does not fit.
            cellFormat.Alignment = StringAlignment.Far;
            cellFormat.LineAlignment = StringAlignment.Center;
            cellFormat.Trimming = StringTrimming.None;
            cellFormat.FormatFlags = StringFormatFlags.NoWrap;

            // Headers use the same settings as cells, except that the text is centred
            // horizontally.
            headerFormat.Alignment = StringAlignment.Center;
            headerFormat.LineAlignment = StringAlignment.Center;
            headerFormat.Trimming = StringTrimming.None;
            headerFormat.FormatFlags = StringFormatFlags.NoWrap;

            // Members are left-aligned (Near); the vertical centring, no-wrap and no-trimming
            // rules match the other two formats.
            memberFormat.Alignment = StringAlignment.Near;
            memberFormat.LineAlignment = StringAlignment.Center;
            memberFormat.Trimming = StringTrimming.None;
            memberFormat.FormatFlags = StringFormatFlags.NoWrap;


            // Moves the base colour halfway toward pure green: red and blue are halved, and green
            // moves halfway to 255. Color.Olive is (128, 128, 0), so R = 128 / 2 = 64, G = (128 +
            // 255) / 2 = 383 / 2 = 191 with integer division, and B = 0, giving (64, 191, 0).
            var baseColor = Color.Olive;
            var newR = (byte)((baseColor.R / 2));
            var newG = (byte)((baseColor.G + 255) / 2);
            var newB = (byte)((baseColor.B / 2));

            selectedMatchBrush = new SolidBrush(Color.FromArgb(newR, newG, newB));

        }

        /// <summary>
        /// Cached instance used only by LoadDesign; instances made with the public constructor are
        /// not stored here.
        /// </summary>
        private static TableViewDesign instance;
        public static TableViewDesign LoadDesign()
        {
            if (instance == null)
                instance = new TableViewDesign();
            return instance;
        }
    }
}
