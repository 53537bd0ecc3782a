/*
 * Describes the images a drop-down frame and its buttons are painted from: eight frame edges and
 * corners, eight button edges and corners, and one header middle piece. An abstract base holds
 * seventeen protected Image fields and declares a read-only abstract property for each. Two
 * subclasses return those fields and fill them in a private constructor. Each subclass keeps one
 * lazily created instance, reached only through its static LoadImages. Both subclasses read the
 * same seventeen files, so they differ only in type and in which stored instance a caller
 * receives.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    /// <summary>
    /// Drawing code can hold this base type and read any image through the abstract properties
    /// without knowing which subclass it has.
    /// </summary>
    internal abstract class DropDownImages
    {
        /// <summary>
        /// The drop-down's own frame has four edges and four corners. Subclasses fill these from
        /// files in Graphics/DropDown whose names start with toolstripDropDownBorder.
        /// </summary>
        protected Image dropDownBorderBottom;
        protected Image dropDownBorderBottomLeft;
        protected Image dropDownBorderBottomRight;
        protected Image dropDownBorderLeft;
        protected Image dropDownBorderRight;
        protected Image dropDownBorderTop;
        protected Image dropDownBorderTopLeft;
        protected Image dropDownBorderTopRight;
        /// <summary>
        /// These are the matching four edges and four corners for a button inside the drop-down.
        /// Each is loaded from a file whose name ends in D just before .png.
        /// </summary>
        protected Image buttonBorderBottomD;
        protected Image buttonBorderLeftD;
        protected Image buttonBorderRightD;
        protected Image buttonBorderTopD;
        protected Image buttonBorderTopLeftD;
        protected Image buttonBorderTopRightD;
        protected Image buttonBorderBottomLeftD;
        protected Image buttonBorderBottomRightD;
        /// <summary>
        /// Loaded from headerMiddle.png. It is the only image here without a matching edge or
        /// corner set.
        /// </summary>
        protected Image headerMiddle;

        /// <summary>
        /// All seventeen properties are getter-only, so callers cannot replace an image through
        /// this type. Only a subclass can reassign the protected fields.
        /// </summary>
        internal abstract Image DropDownBorderBottom { get; }
        internal abstract Image DropDownBorderBottomLeft { get; }
        internal abstract Image DropDownBorderBottomRight { get; }
        internal abstract Image DropDownBorderLeft { get; }
        internal abstract Image DropDownBorderRight { get; }
        internal abstract Image DropDownBorderTop { get; }
        internal abstract Image DropDownBorderTopLeft { get; }
        internal abstract Image DropDownBorderTopRight { get; }
        internal abstract Image ButtonBorderBottomD { get; }
        internal abstract Image ButtonBorderLeftD { get; }
        internal abstract Image ButtonBorderRightD { get; }
        internal abstract Image ButtonBorderTopD { get; }
        internal abstract Image ButtonBorderTopLeftD { get; }
        internal abstract Image ButtonBorderTopRightD { get; }
        internal abstract Image ButtonBorderBottomLeftD { get; }
        internal abstract Image ButtonBorderBottomRightD { get; }
        internal abstract Image HeaderMiddle { get; }
    }

    /// <summary>
    /// The constructor is private, so code outside this class can obtain an instance only through
    /// LoadImages.
    /// </summary>
    internal class DropDownImagesContextual : DropDownImages
    {
        /// <summary>
        /// Stays null until LoadImages first runs, then holds the single instance every later call
        /// returns.
        /// </summary>
        private static DropDownImagesContextual instance;
        /// <summary>
        /// Each override returns the protected field of the same name unchanged. None of them loads
        /// lazily or substitutes a fallback, so the value is whatever the constructor assigned.
        /// </summary>
        internal override Image DropDownBorderBottom
        {
            get { return dropDownBorderBottom; }
        }

        internal override Image DropDownBorderBottomLeft
        {
            get { return dropDownBorderBottomLeft; }
        }

        internal override Image DropDownBorderBottomRight
        {
            get { return dropDownBorderBottomRight; }
        }

        internal override Image DropDownBorderLeft
        {
            get { return dropDownBorderLeft; }
        }

        internal override Image DropDownBorderRight
        {
            get { return dropDownBorderRight; }
        }

        internal override Image DropDownBorderTop
        {
            get { return dropDownBorderTop; }
        }

        internal override Image DropDownBorderTopLeft
        {
            get { return dropDownBorderTopLeft; }
        }

        internal override Image DropDownBorderTopRight
        {
            get { return dropDownBorderTopRight; }
        }

        /// <summary>
        /// The eight button overrides map one-to-one onto the fields loaded from the borderXD
        /// files. For example, ButtonBorderTopLeftD returns the image read from borderTopLeftD.png.
        /// </summary>
        internal override Image ButtonBorderBottomD
        {
            get { return buttonBorderBottomD; }
        }

        internal override Image ButtonBorderLeftD
        {
            get { return buttonBorderLeftD; }
        }

        internal override Image ButtonBorderRightD
        {
            get { return buttonBorderRightD; }
        }

        internal override Image ButtonBorderTopD
        {
            get { return buttonBorderTopD; }
        }

        internal override Image ButtonBorderTopLeftD
        {
            get { return buttonBorderTopLeftD; }
        }

        internal override Image ButtonBorderTopRightD
        {
            get { return buttonBorderTopRightD; }
        }

        internal override Image ButtonBorderBottomLeftD
        {
            get { return buttonBorderBottomLeftD; }
        }

        internal override Image ButtonBorderBottomRightD
        {
            get { return buttonBorderBottomRightD; }
        }

        internal override Image HeaderMiddle
        {
            get { return headerMiddle; }
        }

        /// <summary>
        /// Assigns all seventeen fields before LoadImages stores the object, so the instance
        /// LoadImages hands out already has every field set.
        /// </summary>
        private DropDownImagesContextual()
        {
            dropDownBorderBottom = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderBottom.png");
            dropDownBorderBottomLeft = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderBottomLeft.png");
            dropDownBorderBottomRight = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderBottomRight.png");
            dropDownBorderLeft = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderLeft.png");
            dropDownBorderRight = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderRight.png");
            dropDownBorderTop = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderTop.png");
            dropDownBorderTopLeft = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderTopLeft.png");
            dropDownBorderTopRight = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderTopRight.png");
            // Button pieces come from shorter file names than the frame pieces, beginning with
            // border rather than toolstripDropDownBorder.
            buttonBorderBottomD = GeneralImages.LoadImage("Graphics/DropDown/borderBottomD.png");
            buttonBorderLeftD = GeneralImages.LoadImage("Graphics/DropDown/borderLeftD.png");
            buttonBorderRightD = GeneralImages.LoadImage("Graphics/DropDown/borderRightD.png");
            buttonBorderTopD = GeneralImages.LoadImage("Graphics/DropDown/borderTopD.png");
            buttonBorderTopLeftD = GeneralImages.LoadImage("Graphics/DropDown/borderTopLeftD.png");
            buttonBorderTopRightD = GeneralImages.LoadImage("Graphics/DropDown/borderTopRightD.png");
            buttonBorderBottomLeftD = GeneralImages.LoadImage("Graphics/DropDown/borderBottomLeftD.png");
            buttonBorderBottomRightD = GeneralImages.LoadImage("Graphics/DropDown/borderBottomRightD.png");
            headerMiddle = GeneralImages.LoadImage("Graphics/DropDown/headerMiddle.png");
        }
        /// <summary>
        /// The first call builds and stores the instance, and later calls return the same
        /// reference. Every caller therefore shares the same Image objects, and any change made to
        /// one of them is seen everywhere.
        /// </summary>
        internal static DropDownImagesContextual LoadImages()
        {
            if (instance == null)
            {
                instance = new DropDownImagesContextual();
            }
            return instance;
        }
    }

    /// <summary>
    /// Has the same shape as DropDownImagesContextual but caches its own instance, so the two types
    /// never share Image objects even though they read the same files.
    /// </summary>
    internal class DropDownImagesFixed : DropDownImages
    {
        /// <summary>
        /// Kept separate from the contextual instance. Each subclass caches only an instance of its
        /// own type.
        /// </summary>
        private static DropDownImagesFixed instance;
        /// <summary>
        /// As in the contextual variant, every override passes its protected field straight
        /// through.
        /// </summary>
        internal override Image DropDownBorderBottom
        {
            get { return dropDownBorderBottom; }
        }

        internal override Image DropDownBorderBottomLeft
        {
            get { return dropDownBorderBottomLeft; }
        }

        internal override Image DropDownBorderBottomRight
        {
            get { return dropDownBorderBottomRight; }
        }

        internal override Image DropDownBorderLeft
        {
            get { return dropDownBorderLeft; }
        }

        internal override Image DropDownBorderRight
        {
            get { return dropDownBorderRight; }
        }

        internal override Image DropDownBorderTop
        {
            get { return dropDownBorderTop; }
        }

        internal override Image DropDownBorderTopLeft
        {
            get { return dropDownBorderTopLeft; }
        }

        internal override Image DropDownBorderTopRight
        {
            get { return dropDownBorderTopRight; }
        }

        internal override Image ButtonBorderBottomD
        {
            get { return buttonBorderBottomD; }
        }

        internal override Image ButtonBorderLeftD
        {
            get { return buttonBorderLeftD; }
        }

        internal override Image ButtonBorderRightD
        {
            get { return buttonBorderRightD; }
        }

        internal override Image ButtonBorderTopD
        {
            get { return buttonBorderTopD; }
        }

        internal override Image ButtonBorderTopLeftD
        {
            get { return buttonBorderTopLeftD; }
        }

        internal override Image ButtonBorderTopRightD
        {
            get { return buttonBorderTopRightD; }
        }

        internal override Image ButtonBorderBottomLeftD
        {
            get { return buttonBorderBottomLeftD; }
        }

        internal override Image ButtonBorderBottomRightD
        {
            get { return buttonBorderBottomRightD; }
        }

        internal override Image HeaderMiddle
        {
            get { return headerMiddle; }
        }

        /// <summary>
        /// Loads exactly the same seventeen paths as the contextual constructor. To give this
        /// variant different art, change only these strings; the contextual type is unaffected.
        /// </summary>
        private DropDownImagesFixed()
        {
            dropDownBorderBottom = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderBottom.png");
            dropDownBorderBottomLeft = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderBottomLeft.png");
            dropDownBorderBottomRight = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderBottomRight.png");
            dropDownBorderLeft = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderLeft.png");
            dropDownBorderRight = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderRight.png");
            dropDownBorderTop = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderTop.png");
            dropDownBorderTopLeft = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderTopLeft.png");
            dropDownBorderTopRight = GeneralImages.LoadImage("Graphics/DropDown/toolstripDropDownBorderTopRight.png");
            buttonBorderBottomD = GeneralImages.LoadImage("Graphics/DropDown/borderBottomD.png");
            buttonBorderLeftD = GeneralImages.LoadImage("Graphics/DropDown/borderLeftD.png");
            buttonBorderRightD = GeneralImages.LoadImage("Graphics/DropDown/borderRightD.png");
            buttonBorderTopD = GeneralImages.LoadImage("Graphics/DropDown/borderTopD.png");
            buttonBorderTopLeftD = GeneralImages.LoadImage("Graphics/DropDown/borderTopLeftD.png");
            buttonBorderTopRightD = GeneralImages.LoadImage("Graphics/DropDown/borderTopRightD.png");
            buttonBorderBottomLeftD = GeneralImages.LoadImage("Graphics/DropDown/borderBottomLeftD.png");
            buttonBorderBottomRightD = GeneralImages.LoadImage("Graphics/DropDown/borderBottomRightD.png");
            headerMiddle = GeneralImages.LoadImage("Graphics/DropDown/headerMiddle.png");

        }
        /// <summary>
        /// Works the same way as DropDownImagesContextual.LoadImages: the first call loads all
        /// seventeen files, and later calls return the stored instance.
        /// </summary>
        internal static DropDownImagesFixed LoadImages()
        {
            if (instance == null)
            {
                instance = new DropDownImagesFixed();
            }
            return instance;
        }
    }
}
