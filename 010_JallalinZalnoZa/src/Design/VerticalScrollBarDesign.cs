/*
 * Supplies the seven image sets a vertical scroll bar is drawn from: background, two arrows and
 * four thumb pieces. Each set is a StateImages built from files in Graphics/ScrollBar. The field
 * initializers load the files whenever an instance is created, so every new instance reads them
 * again. The overrides hand the stored sets to the ScrollBarDesign contract unchanged.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    internal class VerticalScrollBarDesign : ScrollBarDesign
    {
        /// <summary>
        /// background.png serves the standard, mouse-over and disabled states, so only mouse down
        /// looks different. Selected is null, yet the five-argument constructor makes HasFocus
        /// true; with Selected active, Image is null and Width is 0.
        /// </summary>
        private StateImages backgroundImage = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/background.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/background.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/backgroundD.png"),
            null,
            GeneralImages.LoadImage("Graphics/ScrollBar/background.png")
            );

        /// <summary>
        /// Each arrow has standard, O, D and X files. No selected image is given, so the same
        /// null-with-flag rule as the background applies.
        /// </summary>
        private StateImages arrowNegative = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegative.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegativeO.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegativeD.png"),
            null,
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowNegativeX.png")
            );

        private StateImages arrowPositive = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositive.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositiveO.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositiveD.png"),
            null,
            GeneralImages.LoadImage("Graphics/ScrollBar/arrowPositiveX.png")
            );

        /// <summary>
        /// The three-argument form leaves Selected and Disabled null with their flags false.
        /// HasActiveImage therefore returns false for those states on all four thumb pieces.
        /// </summary>
        private StateImages thumbStart = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbStart.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbStartO.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbStartD.png")
            );

        private StateImages thumbIcon = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbIcon.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbIconO.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbIconD.png")
            );

        private StateImages thumbMiddle = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbMiddle.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbMiddleO.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbMiddleD.png")
            );

        private StateImages thumbEnd = new StateImages(
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbEnd.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbEndO.png"),
            GeneralImages.LoadImage("Graphics/ScrollBar/thumbEndD.png")
            );

        /// <summary>
        /// Returns the same StateImages on each call, so an ActiveImage set by one caller is seen
        /// by every user of this design instance.
        /// </summary>
        internal override StateImages BackgroundImage
        {
            get { return backgroundImage; }
        }

        internal override StateImages ArrowNegative
        {
            get { return arrowNegative; }
        }

        internal override StateImages ArrowPositive
        {
            get { return arrowPositive; }
        }

        internal override StateImages ThumbStart
        {
            get { return thumbStart; }
        }

        internal override StateImages ThumbIcon
        {
            get { return thumbIcon; }
        }

        internal override StateImages ThumbMiddle
        {
            get { return thumbMiddle; }
        }

        internal override StateImages ThumbEnd
        {
            get { return thumbEnd; }
        }
    }
}
