/*
 * Holds five images of one element (standard, mouse over, mouse down, selected and disabled), a
 * presence flag for each, and an active state. The active state chooses which image Image, Width
 * and Height report. Callers set ActiveImage, then use HasActiveImage and Image to draw. The flags
 * are fixed by the constructor, and the image setters never change them.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    internal class StateImages
    {
        /// <summary>
        /// Every constructor starts in Standard, and Clone does too.
        /// </summary>
        private EnumImage activeImage = EnumImage.Standard;
        private Image disabled;
        private Image mouseDown;
        private Image mouseOver;
        private Image selected;
        private Image standard;

        private bool hasStandard;
        private bool hasMouseDown;
        private bool hasMouseOver;
        private bool hasSelected;
        private bool hasDisabled;

        // Constructors
        #region Contructors

        public StateImages(Image standard, Image mouseOver, Image mouseDown)
        {
            this.standard = standard;
            this.mouseDown = mouseDown;
            this.mouseOver = mouseOver;

            // These flags are set true without checking the arguments, so a null image passed here
            // still counts as present. The selected and disabled flags stay false in this form.
            hasStandard = true;
            hasMouseDown = true;
            hasMouseOver = true;
        }

        public StateImages(Image standard, Image mouseOver, Image mouseDown, Image selected)
            : this(standard, mouseOver, mouseDown)
        {
            this.selected = selected;
            // Follows the same rule: hasSelected becomes true even when selected is null.
            hasSelected = true;
        }

        public StateImages(Image standard, Image mouseOver, Image mouseDown, Image selected, Image disabled)
            : this(standard, mouseOver, mouseDown, selected)
        {
            this.disabled = disabled;
            // The same applies here: hasDisabled is true even for a null argument.
            hasDisabled = true;
        }

        public StateImages(string path)
        {
            // Unlike the image constructors, each flag here comes from a null check on the load
            // result. The base path gets ".png", "D.png", "O.png", "F.png" for Selected, and
            // "X.png" for Disabled.
            standard = GeneralImages.LoadImage(path + ".png");
            hasStandard = standard != null;

            mouseDown = GeneralImages.LoadImage(path + "D.png");
            hasMouseDown = mouseDown != null;

            mouseOver = GeneralImages.LoadImage(path + "O.png");
            hasMouseOver = mouseOver != null;

            selected = GeneralImages.LoadImage(path + "F.png");
            hasSelected = selected != null;

            disabled = GeneralImages.LoadImage(path + "X.png");
            hasDisabled = disabled != null;
        }
        #endregion Contructors

        #region Public members

        public EnumImage ActiveImage
        {
            get { return activeImage; }
            set { activeImage = value; }
        }

        public Image MouseDown
        {
            get { return mouseDown; }
            set { mouseDown = value; }
        }

        public Image MouseOver
        {
            get { return mouseOver; }
            set { mouseOver = value; }
        }

        public Image Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public Image Disabled
        {
            get { return disabled; }
            set { disabled = value; }
        }

        public Image Standard
        {
            get { return standard; }
            set { standard = value; }
        }

        public bool HasStandard
        {
            get { return hasStandard; }
        }

        public bool HasMouseDown
        {
            get { return hasMouseDown; }
        }

        public bool HasMouseOver
        {
            get { return hasMouseOver; }
        }

        /// <summary>
        /// Reports the Selected flag, which is the one tied to the "F.png" file.
        /// </summary>
        public bool HasFocus
        {
            get { return hasSelected; }
        }

        public bool HasDisabled
        {
            get { return hasDisabled; }
        }

        #endregion Public members

        // Methods
        internal Image Image
        {
            get
            {
                // Any enum value without its own case falls back to the standard image.
                switch (activeImage)
                {
                    case EnumImage.Standard: return standard;
                    case EnumImage.MouseDown: return mouseDown;
                    case EnumImage.MouseOver: return mouseOver;
                    case EnumImage.Selected: return selected;
                    case EnumImage.Disabled: return disabled;

                    default: return standard;
                }
            }
        }

        internal bool HasActiveImage()
        {
            switch (activeImage)
            {
                case EnumImage.Standard: return hasStandard;
                case EnumImage.MouseDown: return hasMouseDown;
                case EnumImage.MouseOver: return hasMouseOver;
                case EnumImage.Selected: return hasSelected;
                case EnumImage.Disabled: return hasDisabled;

                // Unknown values count as absent here, whereas Image falls back to standard for
                // them.
                default: return false;
            }
        }

        internal int Width
        {
            // Returns 0 when the active image is null. For example, with Selected active in a set
            // built with a null selected image, Width is 0 while HasActiveImage can still be true.
            get { return Image != null ? Image.Width : 0; }
        }

        internal int Height
        {
            get { return Image != null ? Image.Height : 0; }
        }


        /// <summary>
        /// Goes through the five-argument constructor, so all five flags become true and
        /// ActiveImage returns to Standard. The Image objects are shared by reference, not copied.
        /// </summary>
        public StateImages Clone()
        {
            return new StateImages(this.standard, this.mouseOver, this.mouseDown, this.selected, this.disabled);
        }
    }
}
