using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.DropDownElements
{
    /// <summary>
    /// The borderless menu a ribbon button opens. The caller adds the rows, sets Location,
    /// DropDownTheme and DropDownParent, and calls Show(). The form closes when it loses the
    /// focus, on Escape, or after a click on a button made with closeOnClick; closing asks the
    /// DropDownParent first, then hides the form, drops the rows (the next opening adds its own)
    /// and tells the parent it closed.
    /// </summary>
    internal class DropDownForm : Form, IMessageFilter
    {
        private readonly List<DropDownElement> elements = new List<DropDownElement>();
        private DropDownTheme dropDownTheme = DropDownTheme.Contextual;
        private bool closing;

        internal DropDownForm(Form owner)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            ControlBox = false;
            TopMost = true;
            KeyPreview = true;
            DoubleBuffered = true;
            if (owner != null)
                Owner = owner;
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// A mouse press outside the open drop-down closes it, also where no window manager
        /// moves the focus (Mono under X11), so the next button's rows don't join these.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (Visible && (m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207) && m.HWnd != Handle)
                CloseDropDown();
            return false;
        }

        internal DropDownParent DropDownParent { get; set; }

        internal DropDownTheme DropDownTheme
        {
            get { return dropDownTheme; }
            set
            {
                dropDownTheme = value;
                Invalidate();
            }
        }

        internal List<DropDownElement> Elements
        {
            get { return elements; }
        }

        private DropDownDesign design
        {
            get { return dropDownTheme == DropDownTheme.Fixed ? (DropDownDesign)DesignLibrary.DropDownFixedDesign : DesignLibrary.DropDownContextualDesign; }
        }

        /// <summary>
        /// Appends a row and sizes the form to hold every row.
        /// </summary>
        internal void AddElement(DropDownElement element)
        {
            if (element == null)
                return;
            elements.Add(element);
            layoutElements();
        }

        /// <summary>
        /// Stacks the rows inside the form padding; all rows get the width of the widest one.
        /// </summary>
        private void layoutElements()
        {
            DropDownDesign d = design;
            int innerWidth = 0;
            foreach (DropDownElement element in elements)
                innerWidth = Math.Max(innerWidth, element.MinimumWidth);

            int y = d.FormPadding.Top;
            foreach (DropDownElement element in elements)
            {
                element.Left = d.FormPadding.Left;
                element.Top = y;
                element.Width = innerWidth;
                y += element.Height;
            }

            ClientSize = new Size(innerWidth + d.FormPadding.Left + d.FormPadding.Right, y + d.FormPadding.Bottom);
        }

        /// <summary>
        /// Asks the parent, hides the form, clears the rows and reports the close to the parent.
        /// </summary>
        internal void CloseDropDown()
        {
            if (closing)
                return;

            bool cancel = false;
            if (DropDownParent != null)
                DropDownParent.DropDownClosing(ref cancel);
            if (cancel)
                return;

            closing = true;
            try
            {
                Hide();
                elements.Clear();
                layoutElements();
                DropDownParent parent = DropDownParent;
                DropDownParent = null;
                if (parent != null)
                    parent.DropDownClosed();
            }
            finally
            {
                closing = false;
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return false; }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (Visible)
                CloseDropDown();
        }

        /// <summary>
        /// The form is reused by every ribbon button, so a user close only hides it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseDropDown();
            }
            base.OnFormClosing(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
                CloseDropDown();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool changed = false;
            foreach (DropDownElement element in elements)
                if (element is DropDownButton)
                    changed |= ((DropDownButton)element).MouseMove(e);
            if (changed)
                Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            foreach (DropDownElement element in elements)
                if (element is DropDownButton)
                    ((DropDownButton)element).MouseLeave();
            Invalidate();
        }

        /// <summary>
        /// Clicks the button under the mouse; a closeOnClick button then closes the drop-down.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
                return;

            DropDownButton target = null;
            foreach (DropDownElement element in elements)
            {
                if (element is DropDownButton && element.Bounds.Contains(e.Location))
                {
                    target = (DropDownButton)element;
                    break;
                }
            }
            if (target == null || !target.Enabled)
                return;

            target.PerformClick();
            if (target.CloseOnClick && Visible)
                CloseDropDown();
            else
                Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            DropDownDesign d = design;
            using (SolidBrush back = new SolidBrush(d.ButtonBackColor))
                e.Graphics.FillRectangle(back, ClientRectangle);
        }

        /// <summary>
        /// Paints the rows, then the border: the design's nine-part border images, or its border
        /// pen while those images are not loaded. As in Ribbon.OnPaint, a row that fails to paint
        /// is skipped rather than failing the whole form.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DropDownDesign d = design;
            Graphics g = e.Graphics;
            foreach (DropDownElement element in elements)
            {
                if (!e.ClipRectangle.IntersectsWith(element.Bounds))
                    continue;
                try
                {
                    element.Paint(g, d);
                }
                catch
                {
                }
            }

            DropDownImages images = d.Images;
            if (images.DropDownBorderTopLeft != null && images.DropDownBorderTopRight != null && images.DropDownBorderBottomLeft != null && images.DropDownBorderBottomRight != null
                && images.DropDownBorderTop != null && images.DropDownBorderBottom != null && images.DropDownBorderLeft != null && images.DropDownBorderRight != null)
            {
                Image tl = images.DropDownBorderTopLeft, tr = images.DropDownBorderTopRight, bl = images.DropDownBorderBottomLeft, br = images.DropDownBorderBottomRight;
                g.DrawImage(images.DropDownBorderTop, new Rectangle(tl.Width, 0, Width - tl.Width - tr.Width, images.DropDownBorderTop.Height), 0, 0, 1, images.DropDownBorderTop.Height, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(images.DropDownBorderBottom, new Rectangle(bl.Width, Height - images.DropDownBorderBottom.Height, Width - bl.Width - br.Width, images.DropDownBorderBottom.Height), 0, 0, 1, images.DropDownBorderBottom.Height, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(images.DropDownBorderLeft, new Rectangle(0, tl.Height, images.DropDownBorderLeft.Width, Height - tl.Height - bl.Height), 0, 0, images.DropDownBorderLeft.Width, 1, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(images.DropDownBorderRight, new Rectangle(Width - images.DropDownBorderRight.Width, tr.Height, images.DropDownBorderRight.Width, Height - tr.Height - br.Height), 0, 0, images.DropDownBorderRight.Width, 1, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(tl, 0, 0, tl.Width, tl.Height);
                g.DrawImage(tr, Width - tr.Width, 0, tr.Width, tr.Height);
                g.DrawImage(bl, 0, Height - bl.Height, bl.Width, bl.Height);
                g.DrawImage(br, Width - br.Width, Height - br.Height, br.Width, br.Height);
            }
            else
            {
                g.DrawRectangle(d.BorderPen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
