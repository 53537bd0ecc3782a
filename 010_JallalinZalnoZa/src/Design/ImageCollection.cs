/*
 * Maps control states to image files stored under one base path, each state marked by its own
 * file-name suffix, and serves the image for the current state. The constructor loads each file
 * that is found into a Hashtable keyed by the state's integer value. CurrentState selects which
 * entry is wanted, and Image looks it up and caches the result until the state changes. Width and
 * Height read through Image.
 */
using System.Collections;
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    class ImageCollection
    {
        private const char MOUSE_OVER_CODE = 'O';
        private const char MOUSE_DOWN_CODE = 'D';
        private const char SELECTED_CODE = 'F';
        private const char ACTIVE_CODE = 'A';
        private const char DISABLED_CODE = 'X';

        /// <summary>
        /// These two fields cache the last lookup: previousImage is what Image returned for
        /// previousState, and both are cleared when CurrentState changes.
        /// </summary>
        private Image previousImage;
        private int previousState;
        private ControlStates currentState = ControlStates.Standard;
        private Hashtable images = new Hashtable();

        internal ControlStates CurrentState
        {
            set 
            {
                // Setting the same state keeps the cached image; any other value drops it, so the
                // next read of Image looks the state up again.
                if (this.currentState == value) { return; }
                this.currentState = value;
                this.previousImage = null;
                this.previousState = 0;
            }
            get { return this.currentState; }
        }

        internal Image Image
        {
            get
            {
                if (this.previousState == (int)this.currentState) 
                { 
                    return this.previousImage; 
                }

                // A state with no loaded image returns null and leaves the cache unchanged, so
                // each later read repeats the lookup.
                if (this.StateAvailable())
                {
                    this.previousImage = this.images[(int)this.currentState] as Image;
                    this.previousState = (int)this.currentState;
                    return this.previousImage;
                }

                return null;
            }
        }

        internal int Width
        {
            get
            {
                Image retrievedImage = this.Image;
                // A missing image gives a width of 0 instead of an exception; Height does the
                // same.
                return retrievedImage == null ? 0 : retrievedImage.Width;
            }
        }

        internal int Height
        {
            get
            {
                Image retrievedImage = this.Image;
                return retrievedImage == null ? 0 : retrievedImage.Height;
            }
        }

        internal ImageCollection(string path)
        {
            Image tempImage;
            ControlStates tempState = ControlStates.Standard;
            
            // LoadImage can return null, and any state whose load returns null is left out of the
            // table. For the path "Graphics/Tab/close" the files tried are close.png, closeD.png,
            // closeO.png, closeF.png, closeX.png, closeA.png, closeFO.png and closeFD.png.
            tempImage = GeneralImages.LoadImage(path + ".png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            tempState = ControlStates.MouseDown;
            tempImage = GeneralImages.LoadImage(path + "D.png"); 
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            tempState = ControlStates.MouseOver;
            tempImage = GeneralImages.LoadImage(path + "O.png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            tempState = ControlStates.Selected;
            tempImage = GeneralImages.LoadImage(path + "F.png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            tempState = ControlStates.Disabled;
            tempImage = GeneralImages.LoadImage(path + "X.png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            tempState = ControlStates.Active;
            tempImage = GeneralImages.LoadImage(path + "A.png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            // Combined states are stored under the integer of the OR'd flags, so a lookup for
            // MouseOver | Selected only finds the FO image and does not fall back to the
            // single-flag images.
            tempState = ControlStates.MouseOver | ControlStates.Selected;
            tempImage = GeneralImages.LoadImage(path + "FO.png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }

            tempState = ControlStates.MouseDown | ControlStates.Selected;
            tempImage = GeneralImages.LoadImage(path + "FD.png");
            if (tempImage != null) { images.Add((int)tempState, tempImage); }
        }

        internal bool StateAvailable()
        {
            return images.ContainsKey((int)currentState);
        }

        internal bool StateAvailable(ControlStates state)
        {
            return images.ContainsKey((int)state);
        }
    }
}
