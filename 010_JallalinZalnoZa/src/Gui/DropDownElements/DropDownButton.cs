using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// The button that was clicked is passed, so one handler can serve many buttons.
    /// </summary>
    internal delegate void DropDownButtonClickedHandler(DropDownButton source);

    /// <summary>
    /// Base for the clickable rows of a DropDownForm. Selected is the focus (checked) state:
    /// SetFocus/RemoveFocus set and clear it, a ToggleButton flips it on each click, and a button
    /// in a DropDownGroup takes the group's focus when clicked.
    /// </summary>
    internal abstract class DropDownButton : DropDownElement
    {
        protected string text;
        private readonly bool closeOnClick; //!< Whether a click closes the drop-down
        private bool mouseOver;
        private bool mouseDown;

        internal event DropDownButtonClickedHandler DropDownButtonClicked;

        protected DropDownButton(string text, bool closeOnClick)
        {
            this.text = text;
            this.closeOnClick = closeOnClick;
            Enabled = true;
        }

        internal string Text
        {
            get { return text; }
        }

        internal bool Selected { get; set; }

        internal bool Enabled { get; set; }

        internal bool ToggleButton { get; set; }

        internal bool DisplayCheckboxIcon { get; set; }

        internal object Tag { get; set; }

        internal DropDownGroup Group { get; set; }

        internal bool CloseOnClick
        {
            get { return closeOnClick; }
        }

        internal void SetFocus()
        {
            Selected = true;
        }

        internal void RemoveFocus()
        {
            Selected = false;
        }

        /// <summary>
        /// Updates the hover/pressed look; returns true when the look changed.
        /// </summary>
        internal bool MouseMove(MouseEventArgs e)
        {
            bool over = Enabled && Bounds.Contains(e.Location);
            bool down = over && (e.Button & MouseButtons.Left) == MouseButtons.Left;
            bool changed = over != mouseOver || down != mouseDown;
            mouseOver = over;
            mouseDown = down;
            return changed;
        }

        internal void MouseLeave()
        {
            mouseOver = false;
            mouseDown = false;
        }

        /// <summary>
        /// A click on an enabled button: the toggle or group focus changes first, so handlers read
        /// the new Selected value, then DropDownButtonClicked fires.
        /// </summary>
        internal void PerformClick()
        {
            if (!Enabled)
                return;

            if (ToggleButton)
                Selected = !Selected;
            else if (Group != null)
                Group.SetFocus(this);

            if (DropDownButtonClicked != null)
                DropDownButtonClicked(this);
        }

        /// <summary>
        /// Fills the row in the colour of its state and frames a focused row with the pressed
        /// border images (or the design's border pen while those images are not loaded).
        /// </summary>
        protected void PaintBackground(Graphics g, DropDownDesign design)
        {
            Color back;
            bool focused = Selected && !DisplayCheckboxIcon;
            if (focused)
                back = mouseDown ? design.ButtonFocusMouseDownBackColor : mouseOver ? design.ButtonFocusMouseOverBackColor : design.ButtonFocusBackColor;
            else
                back = mouseDown ? design.ButtonMouseDownBackColor : mouseOver ? design.ButtonMouseOverBackColor : design.ButtonBackColor;

            Rectangle area = new Rectangle(Left, Top + design.ButtonPadding.Top, Width, Height - design.ButtonPadding.Top - design.ButtonPadding.Bottom);
            using (SolidBrush brush = new SolidBrush(back))
                g.FillRectangle(brush, area);

            if (!focused && !mouseDown)
                return;

            DropDownImages images = design.Images;
            if (images.ButtonBorderTopLeftD != null && images.ButtonBorderTopRightD != null && images.ButtonBorderBottomLeftD != null && images.ButtonBorderBottomRightD != null
                && images.ButtonBorderTopD != null && images.ButtonBorderBottomD != null && images.ButtonBorderLeftD != null && images.ButtonBorderRightD != null)
            {
                Image tl = images.ButtonBorderTopLeftD, tr = images.ButtonBorderTopRightD, bl = images.ButtonBorderBottomLeftD, br = images.ButtonBorderBottomRightD;
                g.DrawImage(images.ButtonBorderTopD, new Rectangle(area.Left + tl.Width, area.Top, area.Width - tl.Width - tr.Width, images.ButtonBorderTopD.Height), 0, 0, 1, images.ButtonBorderTopD.Height, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(images.ButtonBorderBottomD, new Rectangle(area.Left + bl.Width, area.Bottom - images.ButtonBorderBottomD.Height, area.Width - bl.Width - br.Width, images.ButtonBorderBottomD.Height), 0, 0, 1, images.ButtonBorderBottomD.Height, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(images.ButtonBorderLeftD, new Rectangle(area.Left, area.Top + tl.Height, images.ButtonBorderLeftD.Width, area.Height - tl.Height - bl.Height), 0, 0, images.ButtonBorderLeftD.Width, 1, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(images.ButtonBorderRightD, new Rectangle(area.Right - images.ButtonBorderRightD.Width, area.Top + tr.Height, images.ButtonBorderRightD.Width, area.Height - tr.Height - br.Height), 0, 0, images.ButtonBorderRightD.Width, 1, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(tl, area.Left, area.Top, tl.Width, tl.Height);
                g.DrawImage(tr, area.Right - tr.Width, area.Top, tr.Width, tr.Height);
                g.DrawImage(bl, area.Left, area.Bottom - bl.Height, bl.Width, bl.Height);
                g.DrawImage(br, area.Right - br.Width, area.Bottom - br.Height, br.Width, br.Height);
            }
            else
            {
                g.DrawRectangle(design.BorderPen, area.Left, area.Top, area.Width - 1, area.Height - 1);
            }
        }

        /// <summary>
        /// Draws the check box of a DisplayCheckboxIcon button, checked while Selected, centred in
        /// the icon column that starts at the row's left edge.
        /// </summary>
        protected void PaintCheckbox(Graphics g, DropDownDesign design, int columnWidth)
        {
            Image image = Selected ? GeneralImages.Instance.CheckBoxChecked : GeneralImages.Instance.CheckBoxUnchecked;
            int size = image != null ? image.Height : CheckboxSize;
            int x = Left + (columnWidth - (image != null ? image.Width : size)) / 2;
            int y = Top + (Height - size) / 2;
            if (image != null)
                g.DrawImage(image, x, y, image.Width, image.Height);
            else
                ControlPaint.DrawCheckBox(g, x, y, size, size, ButtonState.Flat | (Selected ? ButtonState.Checked : ButtonState.Normal));
        }

        protected const int CheckboxSize = 13;

        /// <summary>
        /// Width of the icon column every button row reserves left of its text.
        /// </summary>
        protected static int IconColumnWidth(DropDownDesign design, int iconWidth)
        {
            return design.IconPadding.Left + iconWidth + design.IconPadding.Right;
        }

        protected Brush TextBrush(DropDownDesign design)
        {
            return Enabled ? (Brush)design.ButtonText.Brush : SystemBrushes.GrayText;
        }
    }
}
