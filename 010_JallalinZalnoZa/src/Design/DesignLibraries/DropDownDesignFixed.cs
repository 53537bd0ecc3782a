/*
 * Supplies one shared set of drop-down colours, pens, brushes and images, built on the first call
 * to LoadDesign and returned unchanged after that. The constructor sets text colours on
 * TextElement fields inherited from DropDownDesign and creates its own pens and header brush. The
 * overriding properties simply hand those objects out. The button background is copied from
 * GeneralDesign's panel colour, so loading this design also creates the GeneralDesign instance if
 * it does not exist yet.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class DropDownDesignFixed : DropDownDesign
    {
        internal override TextElement HeaderText { get { return headerText; } }
        internal override TextElement ButtonText { get { return buttonText; } }
        internal override TextElement ButtonHeaderText { get { return buttonHeaderText; } }
        internal override DropDownImages Images { get { return images; } }

      
        private Pen headerBorder;
        private Brush headerBackground;

        private Color buttonBackColor;
        private Color buttonMouseDownBackColor;
        private Color buttonMouseOverBackColor;

        internal override Pen HeaderBorder { get { return headerBorder; } }
        internal override Brush HeaderBackground { get { return headerBackground; } }
        internal override Color ButtonBackColor { get { return buttonBackColor; } }
        internal override Color ButtonMouseDownBackColor { get { return buttonMouseDownBackColor; } }
        internal override Color ButtonMouseOverBackColor { get { return buttonMouseOverBackColor; } }
        /// <summary>
        /// The three focus colours are not assigned in this class, so they return whatever the
        /// inherited fields hold.
        /// </summary>
        internal override Color ButtonFocusBackColor { get { return buttonFocusBackColor; } }
        internal override Color ButtonFocusMouseOverBackColor { get { return buttonFocusMouseOverBackColor; } }
        internal override Color ButtonFocusMouseDownBackColor { get { return buttonFocusMouseDownBackColor; } }

        internal override Pen Divider { get { return divider; } }

        private Pen divider; 

        /// <summary>
        /// Read from ImageLibrary once, when the single instance is constructed.
        /// </summary>
        private DropDownImages images = ImageLibrary.DropDownImagesContextual;

        private static DropDownDesignFixed instance;
        
        private DropDownDesignFixed()
        {
            headerText.Color = Color.FromArgb(70, 70, 70);
            buttonText.Color = Color.FromArgb(80, 80, 80);
            buttonHeaderText.Color = Color.FromArgb(80, 80, 80);
            // Color is a struct, so this stores a copy of the value GeneralDesign holds at
            // construction, (245, 245, 245) as GeneralDesign sets it.
            buttonBackColor = GeneralDesign.Instance.PanelBackColor;
            buttonMouseDownBackColor = Color.FromArgb(195, 195, 195);
            buttonMouseOverBackColor = Color.FromArgb(210, 210, 211);
            headerBackground = new SolidBrush(Color.FromArgb(225, 225, 225));
            // The header border and the divider are separate Pen objects of the same grey (180),
            // so either can be changed without affecting the other.
            headerBorder = new Pen(Color.FromArgb(180, 180, 180));
            divider = new Pen(Color.FromArgb(180, 180, 180));
        }

        /// <summary>
        /// Creates the instance lazily, and every later call returns the same object. Its Pen and
        /// Brush objects are therefore shared by all callers, and no single caller may dispose
        /// them.
        /// </summary>
        public static DropDownDesignFixed LoadDesign()
        {
            if (instance == null)
                instance = new DropDownDesignFixed();
            return instance;
        }
    }
}
