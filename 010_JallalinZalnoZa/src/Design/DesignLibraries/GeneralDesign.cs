/*
 * Provides application-wide drawing defaults: panel and global background colours, default text, a
 * vertical string format, tiling image attributes and smoothing and text settings. The single
 * instance is created on the first read of Instance. Other designs, such as DropDownDesignFixed,
 * read values from it during their own construction. Settings with initializers keep those values,
 * except globalPadding, which the constructor replaces.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class GeneralDesign
    {
        private static GeneralDesign instance;

        private Color panelBackColor;
        internal Color PanelBackColor
        {
            get { return panelBackColor; }
        }

        private Color globalBackColor;
        internal Color GlobalBackColor
        {
            get { return globalBackColor; }
        }

        /// <summary>
        /// C# runs this initializer before the constructor body, which then assigns (4, 0, 4, 0),
        /// so GlobalPadding never returns this first value.
        /// </summary>
        private ElementPadding globalPadding = new ElementPadding(10, 0, 27, 0);
        internal ElementPadding GlobalPadding
        {
            get { return globalPadding; }
        }

        private TextElement defaultText;
        internal TextElement DefaultText
        {
            get { return defaultText; }
        }

        private ImageAttributes imageAttributesTile;
        internal ImageAttributes ImageAttributesTile
        {
            get { return imageAttributesTile; }
        }

        private StringFormat stringFormatVertical;
        internal StringFormat StringFormatVertical
        {
            get { return stringFormatVertical; }
        }

        private SmoothingMode defaultSmoothingMode = SmoothingMode.AntiAlias;
        internal SmoothingMode DefaultSmoothingMode
        {
            get { return defaultSmoothingMode; }
        }


        /// <summary>
        /// Fixed here and not touched by the constructor; this class only exposes it and applies it
        /// to nothing itself.
        /// </summary>
        private System.Drawing.Text.TextRenderingHint defaultTextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
        internal System.Drawing.Text.TextRenderingHint DefaultTextRenderingHint
        {
            get { return defaultTextRenderingHint; }
        }


        private int defaultTextContrast = 2;
        internal int DefaultTextContrast
        {
            get { return defaultTextContrast; }
        }

        private GeneralDesign()
        {
            panelBackColor = Color.FromArgb(245,245,245);
            globalBackColor = Color.FromArgb(103, 114, 124);
            globalPadding = new ElementPadding(4, 0, 4, 0);
            defaultText = new TextElement(new Font("Arial", 9f, FontStyle.Regular), Color.FromArgb(40, 40, 40));

            // DirectionVertical makes text drawn with this format run top to bottom instead of
            // across.
            stringFormatVertical = new StringFormat(StringFormatFlags.DirectionVertical);

            // WrapMode.Tile makes images drawn with these attributes repeat over any part of the
            // drawn area that falls outside the source image.
            imageAttributesTile = new ImageAttributes();
            imageAttributesTile.SetWrapMode(WrapMode.Tile);
        }

        /// <summary>
        /// Creates the instance lazily on first read. The Font, StringFormat and ImageAttributes of
        /// this one object are used by every caller.
        /// </summary>
        internal static GeneralDesign Instance
        {
            get
            {
                if (instance == null)
                    instance = new GeneralDesign();
                return instance;
            }
        }

        
    }
}
