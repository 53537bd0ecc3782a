/*
 * Common base for scroll bar designs: subclasses supply the seven state image sets, while the base
 * fixes the background colour, a length of 17 and image attributes set to tile.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Jallalin.ZalnoZa.Design
{
    abstract class ScrollBarDesign
    {
        private Color backgroundColor = Color.FromArgb(252, 252, 252);
        private ImageAttributes attributes = new ImageAttributes();
        private int length = 17;

        internal abstract StateImages BackgroundImage { get; }
        internal abstract StateImages ArrowNegative { get; }
        internal abstract StateImages ArrowPositive { get; }
        internal abstract StateImages ThumbStart { get; }
        internal abstract StateImages ThumbIcon { get; }
        internal abstract StateImages ThumbMiddle { get; }
        internal abstract StateImages ThumbEnd { get; }

        internal Color BackgroundColor
        {
            get { return this.backgroundColor; }
        }
        internal ImageAttributes Attributes
        {
            get { return this.attributes; }
        }
        internal int Length
        {
            get { return this.length; }
        }

        /// <summary>
        /// Derived field initializers run before this body and derived constructor bodies run after
        /// it, so in HorisontalScrollBarDesign the images are loaded before this point and rotated
        /// after it.
        /// </summary>
        internal ScrollBarDesign()
        {
            this.attributes.SetWrapMode(System.Drawing.Drawing2D.WrapMode.Tile);
        }
    }
}
