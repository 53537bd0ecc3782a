/*
 * Supplies the image sets for a horizontal scroll bar by loading the ScrollBar graphics files and
 * turning the images on their side. Field initializers load each StateImages set first, then the
 * constructor rotates the loaded images in place. The overriding properties hand those rotated
 * sets to code that works through the ScrollBarDesign base. The background, thumb icon and thumb
 * middle are only rotated, while the thumb ends and the arrows are rotated and mirrored, so
 * whatever sat at an image's top edge ends up at its left edge.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    class HorisontalScrollBarDesign : ScrollBarDesign
    {
        /// <summary>
        /// Each override returns the matching field below, which by then holds the images the
        /// constructor has turned, not the upright files.
        /// </summary>
        internal override StateImages BackgroundImage
        {
            get { return this.backgroundImage; }
        }
        internal override StateImages ArrowNegative
        {
            get { return this.arrowNegative; }
        }
        internal override StateImages ArrowPositive
        {
            get { return this.arrowPositive; }
        }
        internal override StateImages ThumbStart
        {
            get { return this.thumbStart; }
        }
        internal override StateImages ThumbIcon
        {
            get { return this.thumbIcon; }
        }
        internal override StateImages ThumbMiddle
        {
            get { return this.thumbMiddle; }
        }
        internal override StateImages ThumbEnd
        {
            get { return this.thumbEnd; }
        }

        /// <summary>
        /// The background and both arrow sets use the five-image constructor with null as the
        /// fourth argument; for the background, the same file fills the first, second and fifth
        /// slots.
        /// </summary>
        private StateImages backgroundImage = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/background.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/background.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/backgroundD.png"),
                                                              null,
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/background.png"));

        private StateImages arrowNegative = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegative.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegativeO.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegativeD.png"),
                                                              null,
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegativeX.png"));

        private StateImages arrowPositive = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositive.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositiveO.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositiveD.png"),
                                                              null,
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositiveX.png"));

        /// <summary>
        /// The thumb sets are built from three images only, and the constructor turns only their
        /// Standard, MouseOver and MouseDown images.
        /// </summary>
        private StateImages thumbStart = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbStart.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbStartO.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbStartD.png"));

        private StateImages thumbIcon = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbIcon.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbIconO.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbIconD.png"));

        private StateImages thumbMiddle = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbMiddle.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbMiddleO.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbMiddleD.png"));

        private StateImages thumbEnd = new StateImages(
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbEnd.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbEndO.png"),
                                                              GeneralImages.LoadImage("Graphics/ScrollBar/thumbEndD.png"));

        /// <summary>
        /// This body runs after the field initializers, so every set it touches is already loaded.
        /// Image.RotateFlip changes the bitmap itself instead of returning a new one, so each call
        /// alters the image that its StateImages set holds.
        /// </summary>
        internal HorisontalScrollBarDesign()
        {
            // Rotate90FlipNone turns the image 90 degrees clockwise: in a W by H image the pixel
            // at (x, y) moves to (H - 1 - y, x), so the top edge becomes the right edge.
            this.backgroundImage.Standard.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.backgroundImage.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.backgroundImage.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.backgroundImage.Disabled.RotateFlip(RotateFlipType.Rotate90FlipNone);

            this.thumbIcon.Standard.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.thumbIcon.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.thumbIcon.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipNone);

            this.thumbMiddle.Standard.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.thumbMiddle.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipNone);
            this.thumbMiddle.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipNone);

            // Rotate90FlipX adds a left-right mirror after the clockwise turn, so the pixel that
            // moved to (H - 1 - y, x) lands at (y, x). The top edge of the upright image becomes
            // the left edge and its bottom edge becomes the right edge.
            this.thumbStart.Standard.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.thumbStart.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.thumbStart.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipX);

            this.thumbEnd.Standard.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.thumbEnd.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.thumbEnd.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipX);

            // The arrow sets also have their Disabled image turned, as the background set does,
            // unlike the three thumb sets.
            this.arrowNegative.Standard.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.arrowNegative.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.arrowNegative.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.arrowNegative.Disabled.RotateFlip(RotateFlipType.Rotate90FlipX);

            this.arrowPositive.Standard.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.arrowPositive.MouseOver.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.arrowPositive.MouseDown.RotateFlip(RotateFlipType.Rotate90FlipX);
            this.arrowPositive.Disabled.RotateFlip(RotateFlipType.Rotate90FlipX);
        }
    }
}
