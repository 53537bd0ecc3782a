/*
 * Owner-drawn 11x11 close button that shows one of three images from its own clone of the design's
 * close images and raises OnCloseButtonClicked. A middle press raises the event at once in
 * OnMouseDown. A left press shows the pressed image, and the event is raised in OnMouseUp only if
 * the left button is released inside the button. Presses of other buttons raise it through
 * OnMouseClick. OnMouseMove keeps the image in step with the pointer and redraws only when the
 * image changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Controls.TabElements
{
    internal delegate void CloseButtonClickedHandler();

    internal class CloseButton : Button
    {
        private TabDesign design;
        private Rectangle rectangle;
        /// <summary>
        /// Its ActiveImage picks the image that OnPaint draws, so every mouse handler changes this
        /// field and then invalidates.
        /// </summary>
        private StateImages state;
        internal event CloseButtonClickedHandler OnCloseButtonClicked;
        private bool mouseDown;

        internal CloseButton()
        {
            design = TabDesign.LoadDesign();
            state = design.Images.Close.Clone();
            Size = new Size(11, 11);
        }

        /// <summary>
        /// Hides Button.Size with a private setter, so code using this type can read the size but
        /// cannot set it through this property.
        /// </summary>
        new public Size Size
        {
            get { return base.Size; }
            private set { base.Size = value; }
        }

        internal Design.EnumImage State
        {
            get
            {
                return state.ActiveImage;
            }
            private set
            {
                state.ActiveImage = value;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            state.ActiveImage = Design.EnumImage.MouseOver;
            Invalidate();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            state.ActiveImage = Design.EnumImage.Standard;
            Invalidate();
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A middle press closes at once; the return skips the left-button branch, so no
            // pressed image is shown.
            if ((e.Button & MouseButtons.Middle) == MouseButtons.Middle)
            {
                if (OnCloseButtonClicked != null) OnCloseButtonClicked();
                return;
            }
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                state.ActiveImage = Design.EnumImage.MouseDown;
                mouseDown = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            state.ActiveImage = Design.EnumImage.MouseOver;
            mouseDown = false;
            // The release counts as a click only inside the client area. For example, on an
            // 11-wide button a release at X=11 fails X < Width, so the button is only redrawn in
            // its hover image.
            if (e.X >= 0 && e.X < Width && e.Y >= 0 && e.Y < Height && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (OnCloseButtonClicked != null) OnCloseButtonClicked();
            }
            else Invalidate();
        }

        /// <summary>
        /// Left clicks are raised from OnMouseUp only, so this raises the event for other buttons.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) != MouseButtons.Left && OnCloseButtonClicked != null) OnCloseButtonClicked();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Dragging out with the button held resets the image to Standard, and moving back in
            // with the left button still held shows MouseDown again.
            if (e.X >= 0 && e.X < Width && e.Y >= 0 && e.Y < Height)
            {
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    if (state.ActiveImage != Design.EnumImage.MouseDown)
                    {
                        state.ActiveImage = Design.EnumImage.MouseDown;
                        Invalidate();
                    }
                }
                else
                {
                    if (state.ActiveImage != Design.EnumImage.MouseOver)
                    {
                        state.ActiveImage = Design.EnumImage.MouseOver;
                        Invalidate();
                    }
                }
            }
            else
            {
                if (state.ActiveImage != Design.EnumImage.Standard)
                {
                    state.ActiveImage = Design.EnumImage.Standard;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The image is stretched to the control's full width and height.
            pevent.Graphics.DrawImage(state.Image, 0, 0, Width, Height);
        }
    }
}
