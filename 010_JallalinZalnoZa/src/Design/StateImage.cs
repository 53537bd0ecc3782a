/*
 * Holds up to four images of one element: standard, mouse down, mouse over and focus, each loaded
 * from a base path plus a suffix. The two flags decide whether the standard and focus images are
 * loaded. Mouse down and mouse over are always loaded.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    internal class StateImage
    {
        private Image mouseFocus;
        private Image mouseDown;
        private Image mouseOver;
        private Image standard;

        public StateImage(string path, bool standard, bool focus)
        {
            // Reads the base path plus ".png". When standard is false, the field stays null until
            // it is set through the property.
            if (standard)
            {
                this.standard = GeneralImages.LoadImage(path + ".png");
            }
            // Uses the suffixes "D.png" and "O.png", the same ones StateImages uses for these
            // states.
            mouseDown = GeneralImages.LoadImage(path + "D.png");
            mouseOver = GeneralImages.LoadImage(path + "O.png");
            if (focus)
            {
                // Reads the base path plus "F.png". When focus is false, MouseFocus stays null.
                mouseFocus = GeneralImages.LoadImage(path + "F.png");
            }
        }

        #region Public members

        public Image MouseFocus
        {
            get { return mouseFocus; }
            set { mouseFocus = value; }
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

        public Image Standard
        {
            get { return standard; }
            set { standard = value; }
        }

        internal int Width
        {
            // Width and Height come from the standard image only, whichever image is actually
            // drawn.
            get { return this.Standard.Width; }
        }

        internal int Height
        {
            get { return this.Standard.Height; }
        }

        #endregion Public members
    }
}
