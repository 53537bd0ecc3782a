/*
 * Base type for toolbar buttons that are drawn by the owning strip. It holds a button's geometry,
 * text, icon, priority and visual state, and works out its size from the shared ToolStripDesign
 * when it is constructed. The owning strip forwards mouse events to it, and it turns them into
 * State changes and click notifications. Changes to State, Focus or DropDownOpen raise
 * ViewToolStripButtonInvalidate only when the value really changes, so the owner can repaint just
 * Bounds. The mouse methods return bool so a caller can stop at the first button that handles an
 * event, and subclasses supply the drawing through DrawButton.
 */
using System;
using System.Drawing;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Design.DesignLibrary;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Controls.ToolStrip
{
    abstract class ViewToolStripButton
    {
        /// <summary>
        /// Placeholder sizes; MeasureButton replaces them during construction.
        /// </summary>
        protected int width = 1;
        protected int height = 1;
        protected int left;
        protected int top;
        protected bool enabled = true;
        protected string text = "";
        protected int priority = 10;
        protected ViewToolStripButtonState state;
        protected bool focus;
        protected bool dropDownOpen;
        protected bool hasDropDown;
        protected ToolStripDesign design;
        protected Image icon;

        /// <summary>
        /// design must be assigned before MeasureButton, which reads its sizes and font; icon is
        /// still null here, so this measurement covers only the text.
        /// </summary>
        protected ViewToolStripButton(string text, bool hasDropDown)
        {
            this.design = Jallalin.ZalnoZa.Design.DesignLibrary.ToolStripDesign;
            this.hasDropDown = hasDropDown;
            this.text = text;

            this.MeasureButton();
        }

        protected ViewToolStripButton(string text, bool hasDropDown, int priority) : this(text, hasDropDown)
        {
            this.priority = priority;
        }

        /// <summary>
        /// Builds a button with empty text and no drop-down, keeping only the given priority.
        /// </summary>
        protected ViewToolStripButton(int priority)
            : this("", false, priority)
        {
        }

        /// <summary>
        /// The chained constructor measured the button without an icon, so it is measured again now
        /// that the icon is known.
        /// </summary>
        protected ViewToolStripButton(string text, bool hasDropDown, Image icon) : this(text, hasDropDown)
        {
            this.icon = icon;
            this.MeasureButton();
        }

        protected ViewToolStripButton(string text, bool hasDropDown, Image icon, int priority) : this(text, hasDropDown, icon)
        {
            this.priority = priority;
        }

        public abstract void DrawButton(Graphics g);

        public event ViewToolStripButtonClickedHandler ViewToolStripButtonButtonClicked;
        public event ViewToolStripButtonInvalidateHandler ViewToolStripButtonInvalidate;

        public bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }

        public int Left
        {
            get { return this.left; }
            set { this.left = value; }
        }

        public int Top
        {
            get { return this.top; }
            set { this.top = value; }
        }

        public int Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public int Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public int Priority
        {
            get { return this.priority; }
            set { this.priority = value; }
        }

        /// <summary>
        /// Built anew on each call from Left, Top, Width and Height, and used for both hit testing
        /// and invalidation.
        /// </summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(this.Left, this.Top, this.Width, this.Height); }
        }

        internal ViewToolStripButtonState State
        {
            get { return this.state; }
            set
            {
                // The equality check keeps repeated MouseMove calls from raising an invalidate
                // when nothing changed; the same pattern guards Focus and DropDownOpen.
                if (this.state != value)
                {
                    this.state = value;
                    this.invalidate();
                }
            }
        }

        public bool Focus
        {
            get { return this.focus; }
            set
            {
                if (this.focus != value)
                {
                    this.focus = value;
                    this.invalidate();
                }
            }
        }

        public bool DropDownOpen
        {
            get { return this.dropDownOpen; }
            set
            {
                if (this.dropDownOpen != value)
                {
                    this.dropDownOpen = value;
                    this.invalidate();
                }
            }
        }

        public bool HasDropDown
        {
            get { return this.hasDropDown; }
        }
        

        private void invalidate()
        {
            if (this.ViewToolStripButtonInvalidate != null)
                this.ViewToolStripButtonInvalidate(this);
        }

        private void MeasureButton()
        {
            this.Top = 0;
            // Width is the largest of the design's button width, the icon width plus padding on
            // both sides, and the text width plus the same padding.
            this.Height = this.design.ButtonSize.Height;
            this.Width = this.design.ButtonSize.Width;

            if (this.icon != null)
                this.Width = Math.Max(this.Width, icon.Width + 2 * this.design.ButtonInternalPadding);

            Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
            // A 1x1 bitmap supplies a Graphics just for measuring, and the int cast drops
            // fractions, so text measuring 50.7 counts as 50; with padding 6 the width becomes
            // Max(44, 62) = 62.
            Size size = new Size((int)measureGraphics.MeasureString(this.text, this.design.ButtonFont).Width,
                (int)measureGraphics.MeasureString(this.text, this.design.ButtonFont).Height);

            this.Width = Math.Max(this.Width, size.Width + 2 * this.design.ButtonInternalPadding);
        }

        /// <summary>
        /// A disabled button reports every event as unhandled and leaves its state unchanged; this
        /// holds for all the mouse methods below.
        /// </summary>
        public bool MouseClick(MouseEventArgs e)
        {
            if (!this.enabled)
                return false;

            // A click with no listener counts as unhandled, so the caller goes on to test the next
            // button.
            if (this.Bounds.Contains(e.Location) && (e.Button & MouseButtons.Left) == MouseButtons.Left && this.ViewToolStripButtonButtonClicked != null)
            {
                this.ViewToolStripButtonButtonClicked(this);
                return true;
            }

            return false;
        }

        public bool MouseDown(MouseEventArgs e)
        {
            if (!this.enabled)
                return false;

            if (this.Bounds.Contains(e.Location) && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.State = ViewToolStripButtonState.MouseDown;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Releasing the left button inside leaves the hover look (MouseOver); any other release
        /// resets the button to Standard and returns false.
        /// </summary>
        public bool MouseUp(MouseEventArgs e)
        {
            if (!this.enabled)
                return false;

            if (this.Bounds.Contains(e.Location) && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.State = ViewToolStripButtonState.MouseOver;
                return true;
            }
            else
            {
                this.State = ViewToolStripButtonState.Standard;
                return false;
            }
        }

        /// <summary>
        /// Inside the bounds, holding the left button shows MouseDown and otherwise MouseOver;
        /// leaving the bounds resets it to Standard.
        /// </summary>
        public void MouseMove(MouseEventArgs e)
        {
            if (!this.enabled)
                return;

            if (this.Bounds.Contains(e.Location))
            {
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    if (this.State != ViewToolStripButtonState.MouseDown)
                        this.State = ViewToolStripButtonState.MouseDown;
                }
                else if (this.State != ViewToolStripButtonState.MouseOver)
                    this.State = ViewToolStripButtonState.MouseOver;
            }
            else
                this.State = ViewToolStripButtonState.Standard;
        }

        public void MouseLeave(EventArgs e)
        {
            if (!this.enabled)
                return;

            this.State = ViewToolStripButtonState.Standard;
        }
       
    }

}
