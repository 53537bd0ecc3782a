/*
 * Draws a horizontal bar. The base class paints first over the full client area. Then a
 * three-slice track is drawn, and a filled three-slice overlay whose width scales with Value
 * between Min and Max is drawn on top. Setting Value repaints the control, but setting Min or Max
 * does not, so set the bounds before Value. Each instance loads its own ProgressBarImages, and the
 * constructor hands the loading-animation slices to the base class.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design.ImageLibraries;
using Jallalin.ZalnoZa.Library;

namespace Jallalin.ZalnoZa.Controls {
    internal class ReProgressBar : GroupAnimationHorizontal {
        private int value;
        private int min;

        public int Value {
            get {
                return value;
            }
            set {
                this.value = value;
                Invalidate();
            }
        }

        public int Max {
            get {
                return max;
            }
            set {
                max = value;
            }
        }

        public int Min {
            get {
                return min;
            }
            set {
                min = value;
            }
        }

        private ProgressBarImages images = ProgressBarImages.LoadImages();
        private int max = 100;

        public ReProgressBar() {
            DoubleBuffered = true;
            SetImages(images.LoadingAnimationLeft, images.LoadingAnimationMiddle, images.LoadingAnimationRight);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent) {
            pevent.Graphics.Clear(Color.White);
        }

        protected override void OnPaint(PaintEventArgs e) {
            Graphics g = e.Graphics;
            // The base class paints against the whole client rectangle, not only the invalidated
            // clip area.
            PaintEventArgs fullArgs = new PaintEventArgs(g, new Rectangle(0, 0, Width, Height));
            base.OnPaint(fullArgs);
            if (Value > 0 && images.Left != null) {
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetWrapMode(WrapMode.Tile);
                int range = max - min;
                // The math is integer: Width 200, Min 0, Max 100 and Value 25 give 200 * 25 / 100
                // = 50 pixels, and an empty range fills the full width.
                int filled = range != 0 ? Width * (value - min) / range : Width;
                // A 1x12 source column is tiled across the area between the left cap and the right
                // edge, and the caps are then drawn over its ends.
                g.DrawImage(images.Middle, new Rectangle(3, 0, Width - 3, Height), 0, 0, 1, 12, GraphicsUnit.Pixel, attributes);
                g.DrawImage(images.Left, 0, 0, 3, Height);
                g.DrawImage(images.Right, Width - 3, 0, 3, Height);
                g.DrawImage(images.MiddleF, new Rectangle(3, 0, filled - 3, Height), 0, 0, 1, 12, GraphicsUnit.Pixel, attributes);
                // Each filled cap appears only once the fill covers its 3-pixel width, and the
                // 1-pixel edge line appears only while the end of the fill lies between the caps.
                if (filled >= 3) {
                    g.DrawImage(images.LeftF, 0, 0, 3, Height);
                }
                if (filled >= Width - 3) {
                    g.DrawImage(images.RightF, Width - 3, 0, 3, Height);
                }
                if (filled >= 3 && filled <= Width - 3) {
                    g.DrawImage(images.Line, filled, 0, 1, Height);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
        }
    }
}
