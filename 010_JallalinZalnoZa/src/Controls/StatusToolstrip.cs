/*
 * Draws a fixed-height toolbar holding two icon buttons labelled "Update" and "Cancel", painting
 * into an off-screen buffer before copying it to the screen. The constructor builds both buttons,
 * places them side by side, subscribes to their invalidate and click events, adds them to the
 * inherited buttons list and then calls CalculateVisibleButtons. Mouse clicks go to showButtons in
 * order until one reports it handled the click. When a button's look changes, only its Bounds are
 * invalidated, and OnPaint redraws just the buttons that overlap the clip rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using CubeBrowser;
using Jallalin.ZalnoZa.Controls.ToolStrip;
using REDecline;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Controls
{
    class StatusToolstrip : ViewToolStrip
    {
        private StatusToolstripButton update;
        private StatusToolstripButton cancel;

        public StatusToolstrip()
        {
            this.MinimumSize = new Size(10, 10);
            this.Width = 78 + this.design.ButtonPadding + 8 + 15;
            this.Height = 58;

            update = new StatusToolstripButton("Update", false, design.Icons.Refresh);
            cancel = new StatusToolstripButton("Cancel", false, design.Icons.Cancel);

            update.Left = 4;
            update.ViewToolStripButtonInvalidate += new ViewToolStripButtonInvalidateHandler(ViewToolStripButtonInvalidate);
            update.ViewToolStripButtonButtonClicked += new ViewToolStripButtonClickedHandler(updateClicked);

            // Cancel starts to the right of Update, separated by ButtonPadding; OnPaint later
            // recomputes both Left values, starting from ButtonPadding rather than 4.
            cancel.Left = update.Left + update.Width + this.design.ButtonPadding;
            cancel.ViewToolStripButtonInvalidate += new ViewToolStripButtonInvalidateHandler(ViewToolStripButtonInvalidate);
            cancel.ViewToolStripButtonButtonClicked += new ViewToolStripButtonClickedHandler(cancelClicked);

            this.buttons.Add(update);
            this.buttons.Add(cancel);

            this.CalculateVisibleButtons();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // MouseClick returns true only for an enabled button hit with the left button that has
            // a click listener, so the break stops at the first button that handled the click.
            for (int i = 0; i < this.showButtons.Count; i++)
                if (this.showButtons[i].MouseClick(e))
                    break;
        }

        private void cancelClicked(ViewToolStripButton button)
        {
        }

        private void updateClicked(ViewToolStripButton button)
        {
        }

        private void ViewToolStripButtonInvalidate(ViewToolStripButton button)
        {            
            // Invalidating just this rectangle makes the next OnPaint clip to it, so the overlap
            // test below redraws only this button.
            this.Invalidate(button.Bounds);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = Graphics.FromImage(this.buffer);
            g.FillRectangle(Design.DesignLibrary.TabDesign.ActiveBackgroundBrush, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);

            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetWrapMode(WrapMode.Tile);
            // The three points are the upper-left, upper-right and lower-left corners of the
            // target, so the middle image is stretched between the two fixed end images to a
            // height of 58; Tile wrap mode sets how edge pixels are sampled while scaling.
            Point[] middle = new Point[] { new Point(this.design.Images.FixedLeft.Width, 0), 
                new Point(this.Width - this.design.Images.FixedRight.Width, 0), new Point(this.design.Images.FixedLeft.Width, 58) };
            g.DrawImage(design.Images.FixedMiddle, middle, new Rectangle(0, 0, this.design.Images.FixedMiddle.Width, this.design.Images.FixedMiddle.Height),
                GraphicsUnit.Pixel, imageAttributes);
            g.DrawImage(this.design.Images.FixedLeft, 0, 0);
            g.DrawImage(this.design.Images.FixedRight, this.Width - design.Images.FixedRight.Width, 0);

            int currentTop = this.design.ButtonPadding;

            for (int i = 0; i < this.buttons.Count; i++)
            {
                // currentTop holds the running x position, so each paint lays the buttons out
                // again from their current Widths.
                this.buttons[i].Left = currentTop;

                // Inclusive overlap test: with a clip of X 50 and Width 20 (ending at 70), a
                // button with Left 70 and Width 40 passes because 70 >= 70 and 110 >= 50, so it is
                // drawn even though it only touches the edge.
                if (e.ClipRectangle.X + e.ClipRectangle.Width >= this.buttons[i].Left && this.buttons[i].Left + this.buttons[i].Width >= e.ClipRectangle.X)
                    this.buttons[i].DrawButton(g);

                currentTop += this.buttons[i].Width + this.design.ButtonPadding;
            }
           

            // Copies the whole buffer, scaled to the control's current size, and not just the clip
            // area.
            e.Graphics.DrawImage(buffer, 0, 0, this.Width, this.Height);
        }
    }
}
