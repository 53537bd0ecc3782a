using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    /// <summary>
    /// The RibbonButtonSplit class is a button with two click areas
    /// </summary>
    internal class RibbonButtonSplit : RibbonButton
    {
        /// <summary>
        /// A prossible state of the button
        /// </summary>
        private enum possibleStates
        {
            /// <summary>
            /// Not mouse in
            /// </summary>
            Standard,
            /// <summary>
            /// Mouse over
            /// </summary>
            MouseOver,
            /// <summary>
            /// Mouse down
            /// </summary>
            MouseDown,
            /// <summary>
            /// It is highlighted, the mouse is above the other part of the double state
            /// </summary>
            Highlighted
        }

        /// <summary>
        /// The current state of the upper part of the state, the one representing the first click area
        /// </summary>
        private possibleStates topState;
        /// <summary>
        /// The current state of the bottom part of the button, the one representing the second click area
        /// </summary>
        private possibleStates bottomState;
        /// <summary>
        /// The area of the upper part of the button
        /// </summary>
        private Rectangle topBounds;
        /// <summary>
        /// The area of the lower part of the button
        /// </summary>
        private Rectangle bottomBounds;
        /// <summary>
        /// This part represents both the button itself and the upper part of the button
        /// </summary>
        internal event RibbonButtonSplitClickedHandler RibbonButtonSplitClicked;
        /// <summary>
        /// This part represents both the button itself and the lower part of the button
        /// </summary>
        internal event RibbonButtonSplitOpenedHandler RibbonButtonSplitOpened;

        /// <summary>
        /// This property indicates the x position for the button,
        /// setting the left property as an extra action changes where the arrow points
        /// </summary>
        internal int Left
        {
            get
            {
                return this.left;
            }
            set
            {
                // Negative positions are ignored and the old value is kept.
                if (value < 0)
                {
                    return;
                }
                this.left = value;
                // Only X is moved, so the split between the two click areas stays where
                // MeasureButton put it.
                this.topBounds.X = this.left;
                this.bottomBounds.X = this.left;
            }
        }

        /// <summary>
        /// Sets the current state of the upper part of the state, the one representing the first click area
        /// </summary>
        private possibleStates TopState
        {
            // The control is invalidated only when the state really changes. MouseMove sets both
            // states on every event, so this keeps repaints to actual transitions.
            set
            {
                if (this.topState != value)
                {
                    this.topState = value;
                    this.Invalidate();
                }
            }
            get
            {
                return this.topState;
            }
        }
        /// <summary>
        /// Gets the current state of the bottom part of the state, the one representing the second click area
        /// </summary>
        private possibleStates BottomState
        {
            // Same rule as TopState: a repaint happens only on a real change.
            set
            {
                if (this.bottomState != value)
                {
                    this.bottomState = value;
                    this.Invalidate();
                }
            }
            get
            {
                return this.bottomState;
            }
        }

        /// <summary>
        /// Initializes a new instance of the RibbonButtonSplit class with a string
        /// </summary>
        /// <param name="text">The text to display on the button</param>
        internal RibbonButtonSplit(string text)
            : base(text)
        {
            // A split button always has a drop-down. It also never takes keyboard focus.
            this.hasDropDown = true;
            this.allowFocus = false;
        }

        /// <summary>
        /// Initializes a new instance of the RibbonButtonSplit class with a string and an image
        /// </summary>
        /// <param name="text">The text to display on the button</param>
        /// <param name="icon">The icon to display on the button</param>
        internal RibbonButtonSplit(string text, Image icon)
            : base(text, icon)
        {
            // Same setup as the text-only constructor.
            this.hasDropDown = true;
            this.allowFocus = false;
        }

        /// <summary>
        /// Forces an event to be fired when clicking the upper part of the button
        /// </summary>
        /// <param name="source">When clicking this button, set as "this"</param>
        protected virtual void fireRibbonButtonSplitClicked(RibbonButtonSplit source)
        {
            if (source == null)
            {
                return;
            }
            // No handler is attached, so nothing is raised.
            if (this.RibbonButtonSplitClicked != null)
            {
                this.RibbonButtonSplitClicked(source);
            }
        }
        
        /// <summary>
        /// Forces an event to be fired when clicking the lower part of the button
        /// </summary>
        /// <param name="source">When clicking this button, set as "this"</param>
        protected virtual void fireRibbonButtonSplitOpened(RibbonButtonSplit source)
        {
            if (source == null)
            {
                return;
            }
            // No handler is attached, so nothing is raised.
            if (this.RibbonButtonSplitOpened != null)
            {
                this.RibbonButtonSplitOpened(source);
            }
        }

        /// <summary>
        /// Describe what would happen if the mouse button were pressed down while this element is focused
        /// </summary>
        /// <param name="e">The arguments for the event</param>
        /// <returns>True if something happend, false if nothing happend</returns>
        internal override bool MouseDown(MouseEventArgs e)
        {
            // A disabled button still reports true for a press inside its bounds, so the event
            // counts as handled, but it shows no pressed look.
            if (!Enabled)
            {
                this.TopState = possibleStates.Standard;
                this.BottomState = possibleStates.Standard;
                if (this.Bounds.Contains(e.Location))
                {
                    return true;
                }
                return false;
            }
            // Only the left button presses a half. Other buttons leave the states as they are and
            // return false.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (this.Bounds.Contains(e.Location))
                {
                    // Any point inside Bounds but outside the upper area counts as the lower half.
                    // The half not under the pointer is shown as Highlighted.
                    if (this.topBounds.Contains(e.Location))
                    {
                        this.TopState = possibleStates.MouseDown;
                        this.BottomState = possibleStates.Highlighted;
                    }
                    else
                    {
                        this.TopState = possibleStates.Highlighted;
                        this.BottomState = possibleStates.MouseDown;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Describe what would happen if the mouse button were released while this element is focused
        /// </summary>
        /// <param name="e">The arguments for the event</param>
        /// <returns>True if something happend, false if nothing happend</returns>
        internal override bool MouseUp(MouseEventArgs e)
        {
            if (!Enabled)
            {
                this.TopState = possibleStates.Standard;
                this.BottomState = possibleStates.Standard;
                if (this.Bounds.Contains(e.Location))
                {
                    return true;
                }
                return false;
            }
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Releasing inside returns the pressed half to hover. Releasing outside clears
                // both halves below.
                if (this.Bounds.Contains(e.Location))
                {
                    if (this.topBounds.Contains(e.Location))
                    {
                        this.TopState = possibleStates.MouseOver;
                        this.BottomState = possibleStates.Highlighted;
                    }
                    else
                    {
                        this.TopState = possibleStates.Highlighted;
                        this.BottomState = possibleStates.MouseOver;
                    }
                    return true;
                }
                this.TopState = possibleStates.Standard;
                this.BottomState = possibleStates.Standard;
            }
            return false;
        }

        /// <summary>
        /// Describe what would happen if the mouse button were clicked while this element is focused
        /// </summary>
        /// <param name="e">The arguments for the event</param>
        /// <returns>True if something happend, false if nothing happend</returns>
        internal override bool MouseClick(MouseEventArgs e)
        {
            // When disabled, the states are left untouched here. A click inside is still reported
            // as handled so it is not passed on.
            if (!Enabled)
            {
                if (this.Bounds.Contains(e.Location))
                {
                    return true;
                }
                return false;
            }
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (this.Bounds.Contains(e.Location))
                {
                    // The action and the drop-down never both fire from one click. The upper area
                    // raises Clicked; anywhere else inside raises Opened.
                    if (this.topBounds.Contains(e.Location))
                    {
                        this.fireRibbonButtonSplitClicked(this);
                    }
                    else
                    {
                        this.fireRibbonButtonSplitOpened(this);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Describe what would happen when the mouse is moved with in the element
        /// </summary>
        /// <param name="e">The arguments for the event</param>
        internal override void MouseMove(MouseEventArgs e)
        {
            if (!Enabled)
            {
                this.TopState = possibleStates.Standard;
                this.BottomState = possibleStates.Standard;
                return;
            }

            // While dragging with the left button held, whichever half is under the pointer shows
            // as pressed. Leaving the bounds clears both halves.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (this.Bounds.Contains(e.Location))
                {
                    if (this.topBounds.Contains(e.Location))
                    {
                        this.TopState = possibleStates.MouseDown;
                        this.BottomState = possibleStates.Highlighted;
                    }
                    else
                    {
                        this.TopState = possibleStates.Highlighted;
                        this.BottomState = possibleStates.MouseDown;
                    }
                }
                else
                {
                    this.TopState = possibleStates.Standard;
                    this.BottomState = possibleStates.Standard;
                }
            }
            else
            {
                // With no left button held, the half under the pointer gets the hover look and the
                // other half is Highlighted.
                if (this.Bounds.Contains(e.Location))
                {
                    if (this.topBounds.Contains(e.Location))
                    {
                        this.TopState = possibleStates.MouseOver;
                        this.BottomState = possibleStates.Highlighted;
                    }
                    else
                    {
                        this.TopState = possibleStates.Highlighted;
                        this.BottomState = possibleStates.MouseOver;
                    }
                }
                else
                {
                    this.TopState = possibleStates.Standard;
                    this.BottomState = possibleStates.Standard;
                }
            }
        }

        /// <summary>
        /// Describe what would happen if the mouse left the element
        /// </summary>
        /// <param name="e">The arguments for the event</param>
        internal override void MouseLeave(EventArgs e)
        {
            // Leaving the control always clears both halves, even if a button is still held.
            this.TopState = possibleStates.Standard;
            this.BottomState = possibleStates.Standard;
        }

        /// <summary>
        /// Describes how the button looks with the given design
        /// </summary>
        /// <param name="g">The graphics object that will be drawn on</param>
        /// <param name="design">The design to use when drawing</param>
        protected override void CustomPaint(Graphics g, RibbonDesign design)
        {
            Brush currentTextBrush = new SolidBrush(Color.FromArgb(170, 170, 170));
            // An open drop-down takes precedence over every hover or press state, so the lower
            // half keeps its pressed look while the menu is shown.
            if (hasDropDown && dropDownOpen)
            {
                design.Images.SplitButtonBottom.ActiveImage = EnumImage.MouseDown;
                design.Images.SplitButtonTop.ActiveImage = EnumImage.Selected;
                currentTextBrush = design.ButtonText.MouseDown;
            }
            else if (topState == possibleStates.MouseDown)
            {
                design.Images.SplitButtonBottom.ActiveImage = EnumImage.Selected;
                design.Images.SplitButtonTop.ActiveImage = EnumImage.MouseDown;
                currentTextBrush = design.ButtonText.MouseOver;
            }
            else if (bottomState == possibleStates.MouseDown)
            {
                design.Images.SplitButtonBottom.ActiveImage = EnumImage.MouseDown;
                design.Images.SplitButtonTop.ActiveImage = EnumImage.Selected;
                currentTextBrush = design.ButtonText.MouseDown;
            }
            else if (topState == possibleStates.MouseOver)
            {
                design.Images.SplitButtonBottom.ActiveImage = EnumImage.Selected;
                design.Images.SplitButtonTop.ActiveImage = EnumImage.MouseOver;
                currentTextBrush = design.ButtonText.MouseOver;
            }
            else if (bottomState == possibleStates.MouseOver)
            {
                design.Images.SplitButtonBottom.ActiveImage = EnumImage.MouseOver;
                design.Images.SplitButtonTop.ActiveImage = EnumImage.Selected;
                currentTextBrush = design.ButtonText.MouseDown;
            }
            else
            {
                design.Images.SplitButtonBottom.ActiveImage = EnumImage.Standard;
                design.Images.SplitButtonTop.ActiveImage = EnumImage.Standard;
                currentTextBrush = design.ButtonText.Standard;
            }

            Image topLeft = design.Images.SplitButtonBottom.Left.Image;
            Image topMiddle = design.Images.SplitButtonBottom.Middle.Image;
            Image topRight = design.Images.SplitButtonBottom.Right.Image;

            Image bottomLeft = design.Images.SplitButtonTop.Left.Image;
            Image bottomMiddle = design.Images.SplitButtonTop.Middle.Image;
            Image bottomRight = design.Images.SplitButtonTop.Right.Image;

            // The background is only drawn when all six pieces exist. If any one is missing, only
            // text, icon and arrow are painted.
            if (topLeft != null && topMiddle != null && topRight != null && bottomLeft != null && bottomMiddle != null && bottomRight != null)
            {
                // These three points give the upper-left, upper-right and lower-left corners. The
                // middle image is stretched or tiled into the span between the left and right
                // caps.
                Point[] topMiddleBounds = new Point[]
                {
                    new Point(this.Left + topLeft.Width, this.Top),
                    new Point(this.Left + this.Width - topRight.Width, this.Top),
                    new Point(this.Left + topLeft.Width, this.Top + this.Height)
                };
                g.DrawImage(topMiddle, topMiddleBounds, new Rectangle(0, 0, topMiddle.Width, topMiddle.Height), GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(topLeft, this.Left, this.Top, topLeft.Width, topLeft.Height);
                g.DrawImage(topRight, this.Left + this.Width - topRight.Width, 0, topRight.Width, topRight.Height);

                g.DrawImage(bottomMiddle, topMiddleBounds, new Rectangle(0, 0, bottomMiddle.Width, bottomMiddle.Height), GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(bottomLeft, this.Left, this.Top, bottomLeft.Width, bottomLeft.Height);
                g.DrawImage(bottomRight, this.Left + this.Width - bottomRight.Width, 0, bottomRight.Width, bottomRight.Height);
            }

            // The disabled text colour overrides whatever the state checks above chose.
            if (!this.Enabled)
            {
                currentTextBrush = design.ButtonText.Disabled;
            }
            g.DrawString(this.text, design.ButtonText.Font, currentTextBrush, new RectangleF(this.Left, this.Top + 42, this.Width, 15), design.ButtonLabelStringFormat);
            if (this.icon != null)
            {
                // This centres the icon horizontally. For example, width 65 and icon 32 give
                // floor(16.5) = 16 pixels from Left.
                int iconLeft = (int)Math.Floor((double)(this.Width - this.icon.Width) / 2.0);
                if (!this.Enabled)
                {
                    g.DrawImage(this.icon, new Rectangle(this.Left + iconLeft, this.Top + design.IconPadding.Top, this.icon.Width, this.icon.Height), 0, 0, this.icon.Width, this.icon.Height, GraphicsUnit.Pixel, design.DisabledImageAttributes);
                }
                else
                {
                    g.DrawImage(this.icon, this.Left + iconLeft, this.Top + design.IconPadding.Top, this.icon.Width, this.icon.Height);
                }
            }

            if (this.HasDropDown)
            {
                // The arrow is centred the same way as the icon.
                int dropDownArrowLeft = (int)Math.Floor((double)(this.Width - design.Images.DropDownArrow.Width) / 2.0);
                if (!this.Enabled)
                {
                    g.DrawImage(design.Images.DropDownArrow, new Rectangle(this.Left + dropDownArrowLeft, this.Top + (this.Height - 8), design.Images.DropDownArrow.Width, design.Images.DropDownArrow.Height), 0, 0, design.Images.DropDownArrow.Width, design.Images.DropDownArrow.Height, GraphicsUnit.Pixel, design.DisabledImageAttributes);
                }
                else
                {
                    // The arrow's top is placed 8 pixels above the bottom edge of the button.
                    g.DrawImage(design.Images.DropDownArrow, this.Left + dropDownArrowLeft, this.Top + (this.Height - 8), design.Images.DropDownArrow.Width, design.Images.DropDownArrow.Height);
                }
            }
            
        }

        /// <summary>
        /// Sets top, left, width, height as well as dropPosition
        /// </summary>
        protected override void MeasureButton()
        {
            RibbonDesign ribbonDesign = DesignLibrary.RibbonFixedDesign;
            // The button always starts at the top of the ribbon. The click areas are also built
            // with y 0, so they assume Top stays 0.
            this.Top = 0;
            this.Height = ribbonDesign.RibbonHeight;
            this.Width = 20;
            if (this.icon != null)
            {
                this.Width = Math.Max(this.Width, icon.Width + 10);
            }
            // A throwaway 1x1 bitmap supplies a Graphics object, so the text can be measured
            // before the button is ever painted.
            SizeF size = Graphics.FromImage(new Bitmap(1, 1)).MeasureString(text, ribbonDesign.ButtonText.Font);
            // The width is the largest of 20, icon width + 10 and text width + 10. For example, an
            // icon of 32 gives 42, and text measuring 55.7 gives 65, so the width is 65.
            this.Width = Math.Max(this.Width, (int)size.Width + 10);
            // This must run after Width and Height are final, because both click areas copy them.
            this.measureTopAndBottomBounds();
        }

        /// <summary>
        /// Measures the width for the top- and bottom-part of the button
        /// </summary>
        private void measureTopAndBottomBounds()
        {
            // The upper click area is a fixed 41 pixels tall from the button's top. Text is drawn
            // from Top + 42, so the label and arrow fall in the lower area and clicking them opens
            // the drop-down.
            this.topBounds = new Rectangle(this.Left, 0, this.Width, 41);
            // The lower area takes whatever height is left below 41. With a ribbon height of 66 it
            // spans y 41 to 66, 25 pixels. A ribbon height under 41 would give it a negative
            // height.
            this.bottomBounds = new Rectangle(this.Left, 41, this.Width, this.Height - 41);
        }
    }
}
