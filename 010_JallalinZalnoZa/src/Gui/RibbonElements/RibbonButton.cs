using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    delegate void RibbonButtonClickedHandler(RibbonButton source);
    delegate void RibbonButtonDownHandler(RibbonButton source);

    /// <summary>
    /// Abstract base class for all RibbonButtons.
    /// </summary>
    abstract class RibbonButton : RibbonElement, DropDownParent
    {
        /// <summary>
        /// This is a flag set: Selected is combined with one of the mouse states, as setState and
        /// SetFocus do.
        /// </summary>
        [Flags]
        protected enum possibleStates
        {
            Standard = 1,
            MouseOver = 2,
            MouseDown = 4,
            Selected = 8,
        }

        protected class BadgeColorTheme
        {
            public Color TextColor
            { get; set; }

            public Color TopBorderColor
            { get; set; }

            public Color BottomBorderColor
            { get; set; }

            public Color TopFillColor
            { get; set; }

            public Color BottomFillColor
            { get; set; }

            public BadgeColorTheme()
            {
                TextColor = Color.White;
                TopBorderColor = Color.LightPink;
                BottomBorderColor = Color.White;
                TopFillColor = Color.DarkRed;
                BottomFillColor = Color.PaleVioletRed;
            }
        }

        protected string text; //!< Textlabel of button
        protected Image icon; //!< PNG-icon of button
        private bool enabled = true; //!< Determines whether or not the button is enabled and can be clicked.
        /// <summary>
        /// A disabled button always has its state reset to Standard by the mouse handlers.
        /// </summary>
        protected possibleStates state = possibleStates.Standard; //!< Current button state, is only NORMAL when enabled==false
        protected bool allowFocus = false; //!< Determines if this button will be part of the automatic focus system
        private RibbonGroup ribbonGroup = null; //!< The RibbonGroup which this RibbonButton belongs to
        protected bool hasDropDown = false; //!< If this button has a dropdown thing
        protected bool dropDownOpen = false; //!< If this button is currently showing its dropdown thing
        /// <summary>
        /// Started when the dropdown closes. AllowDropDownOpen uses it to block reopening for 150
        /// ms, so the click that closed the dropdown does not open it again.
        /// </summary>
        private Stopwatch dropDownClosedTime = new Stopwatch(); //!< Used for controlling minimum time a dropdown must be displayed
        protected string badgeText; //!< Text to display in the badge. If null, the badge will not be rendred.
        
        /// <summary>
        /// Subscribers are not removed automatically, so adding a handler twice runs it twice.
        /// </summary>
        internal event RibbonButtonClickedHandler RibbonButtonClicked; //!< Eventhandler fires when button is clicked but be aware that events are not cleared between Close/Initialize, see Close and Initialize-methods in ScreenLayout.
        internal event RibbonButtonDownHandler RibbonButtonDown; //!< Eventhandler fires when button is down but be aware that events are not cleared between Close/Initialize, see Close and Initialize-methods in ScreenLayout.

        protected BadgeColorTheme colorTheme; //!< Color theme for the badge

        /// <summary>
        /// Ctor, Sets text-attribute and measures the button.
        /// </summary>
        /// <param name="text">Label of the button</param>
        internal RibbonButton(string text)
        {
            this.text = text;
            MeasureButton();
        }

        /// <summary>
        /// Ctor, Sets text-/icon-attributes and measures the button.
        /// </summary>
        /// <param name="text">Label of the button</param>
        /// <param name="icon">PNG-icon of the button</param>
        internal RibbonButton(string text, Image icon)
        {
            this.text = text;
            this.icon = icon;
            MeasureButton();
        }

        /// <summary>
        /// Determines whether or not this button takes part in the automatic focus system.
        /// </summary>
        internal bool AllowFocus
        {
            get { return allowFocus; }
            set { allowFocus = value; }
        }

        /// <summary>
        /// Sets the icon of a RibbonButton and Invalidates the RibbonButton.
        /// </summary>
        /// <param name="icon">The PNG-icon</param>
        internal void setIcon(Image icon)
        {
            this.icon = icon;
            Invalidate();
        }

        /// <summary>
        /// Returns true if drop down is allowed to be shown now.
        /// </summary>
        /// <returns>True if drop down is allowed to be shown now, else returns false.</returns>
        internal bool AllowDropDownOpen()
        {
            if (dropDownOpen)
                return false;

            TimeSpan timeSpan = dropDownClosedTime.Elapsed;
            // A stopped, reset watch gives 0 ms and allows opening. Note that .Milliseconds is
            // only the millisecond part, so at 1.000 to 1.0009 s it reads 0 and also allows
            // opening.
            if ((timeSpan.Milliseconds <= 0) || (timeSpan.TotalMilliseconds > 150))
            {
                // Stopping freezes Elapsed, so later checks read the same value until the next
                // close resets it.
                dropDownClosedTime.Stop();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if drop down is allowed to be hidden now.
        /// </summary>
        /// <returns>True if drop down is allowed to be hidden now, else returns false.</returns>
        internal bool AllowDropDownClose()
        {
            return true;
        }

        internal bool DropDownOpen
        {
            get { return dropDownOpen; }
            set
            {
                if (dropDownOpen == value)
                    return;

                dropDownOpen = value;
                Invalidate();
            }
        }

        internal bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                    return;

                enabled = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Attribute handler that determines whether or not the button has a drop down.
        /// </summary>
        internal bool HasDropDown
        {
            get
            {
                return hasDropDown;
            }
            set
            {
                hasDropDown = value;
            }
        }

        /// <summary>
        /// Attribute handler that returns the RibbonGroup which this button belongs to.
        /// </summary>
        internal RibbonGroup RibbonGroup
        {
            get { return ribbonGroup; }
            set { ribbonGroup = value; }
        }

        protected possibleStates State
        {
            get
            {
                return state;
            }
            set
            {
                if (state != value)
                {
                    state = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Attribute handler that returns the text-label of the button.
        /// </summary>
        internal string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Sets the state of the RibbonButton
        /// </summary>
        /// <param name="newState">The new state</param>
        protected void setState(possibleStates newState)
        {
            // Keeps focus across mouse state changes; only RemoveFocus clears Selected.
            if ((state & possibleStates.Selected) == possibleStates.Selected)
                State = newState | possibleStates.Selected;
            else
                State = newState;
        }

        /// <summary>
        /// Removes focus from a RibbonButton
        /// </summary>
        internal void RemoveFocus()
        {
            State &= ~possibleStates.Selected;
        }

        /// <summary>
        /// Sets focus on a RibbonButton
        /// </summary>
        internal void SetFocus()
        {
            // Buttons that do not take part in focus never get Selected, so they never show the
            // focused image.
            if (allowFocus)
                State |= possibleStates.Selected;
        }

        #region DropDownParent-implementation

        void DropDownParent.DropDownClosing(ref bool cancelCloseOperation)
        {
            if (AllowDropDownClose() == false)
            {
                cancelCloseOperation = true;
                return;
            }
        }

        void DropDownParent.DropDownClosed()
        {
            DropDownOpen = false;
            // Restarts the timing that AllowDropDownOpen checks, starting from the moment of
            // closing.
            dropDownClosedTime.Reset();
            dropDownClosedTime.Start();
        }

        #endregion

        /// <summary>
        /// Stores the text to display in the badge. Use null to remove the badge
        /// </summary>
        public void SetBadgeText(string _badgeText, bool hideBadgeIfZero)
        {
            badgeText = _badgeText;
            // With hideBadgeIfZero set, the text must be an integer, or Int32.Parse throws; for
            // example "0" hides the badge.
            if (badgeText == null || (hideBadgeIfZero && (Int32.Parse(_badgeText) == 0)))
                HideBadge();
            Invalidate();
        }

        /// <summary>
        /// Hide the badge
        /// </summary>
        public void HideBadge()
        {
            badgeText = null;
            Invalidate();
        }


        #region Overrides

        /// <summary>
        /// Paints a RibbonButton to a specific RibbonDesign.
        /// </summary>
        /// <param name="g">The veritable Graphics object to use for painting</param>
        /// <param name="design">A RibbonDesign-object containing the images to use for paint</param>
        internal override void Paint(Graphics g, RibbonDesign design)
        {
            CustomPaint(g, design);

            if (!string.IsNullOrEmpty(badgeText))
                PaintBadge(g, design.ButtonText.Font, Width / 2, height / 4);
        }

        /// <summary>
        /// Paints the badge to a Graphics
        /// </summary>
        protected void PaintBadge(Graphics g, Font textFont, int badgeWidth, int badgeHeight)
        {
            // A default theme is created lazily, so subclasses can set colorTheme beforehand.
            colorTheme = colorTheme ?? new BadgeColorTheme();

            SolidBrush textColor = new SolidBrush(colorTheme.TextColor);

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // The text width is only estimated as characters times point size. For example, "12"
            // in 9 pt gives 18 px, used to centre the text.
            int textWidth = badgeText.Length * (int)Math.Ceiling(textFont.SizeInPoints);
            // The position uses the button's Left, width and Top; the badge is
            // laid out relative to those values.
            var pointOnButton = new { x = Left + Width - badgeWidth - 4, y = Top + 8 };

            int textLocationX = pointOnButton.x + (badgeWidth - textWidth) / 2;
            int textLocationY = pointOnButton.y + (badgeHeight - textFont.Height) / 2;

            //Create background area and borders
            var rectangleBorder = new Rectangle(pointOnButton.x - 1, pointOnButton.y - 1, badgeWidth + 2, badgeHeight + 2);
            var rectangleBox = new Rectangle(pointOnButton.x, pointOnButton.y, badgeWidth, badgeHeight);
            var gradientBorder = new System.Drawing.Drawing2D.LinearGradientBrush(rectangleBox, colorTheme.BottomBorderColor, colorTheme.TopBorderColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            var gradientOuter = new System.Drawing.Drawing2D.LinearGradientBrush(rectangleBox, colorTheme.BottomFillColor, colorTheme.TopFillColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
        
            //Paint border and badge area
            g.FillEllipse(gradientBorder, rectangleBorder);
            g.FillEllipse(gradientOuter, rectangleBox);

            //Write text
            RectangleF strLocation = new RectangleF(textLocationX, textLocationY, this.Width/*Only needed to enable clipping*/, textFont.Height);
            g.DrawString(badgeText, textFont, textColor, strLocation);
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Handles MouseDown-event
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal abstract bool MouseDown(MouseEventArgs e);

        /// <summary>
        /// Handles MouseUp-event
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal abstract bool MouseUp(MouseEventArgs e);

        /// <summary>
        /// Handles MouseClick-event
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal abstract bool MouseClick(MouseEventArgs e);

        /// <summary>
        /// Handles MouseMove-event
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal abstract void MouseMove(MouseEventArgs e);

        /// <summary>
        /// Handles MouseLeave-event
        /// </summary>
        /// <param name="e">See EventArgs</param>
        internal abstract void MouseLeave(EventArgs e);

        /// <summary>
        /// Forced measurement of the RibbonButton including icon, text etc.
        /// </summary>
        protected abstract void MeasureButton();

        /// <summary>
        /// Handles the RibbonButton-paint event
        /// </summary>
        /// <param name="g">A Graphics-object to fire with</param>
        /// <param name="design">The attached RibbonDesign</param>
        protected abstract void CustomPaint(Graphics g, RibbonDesign design);

        /// <summary>
        /// Fires the RibbonButtonDown-event.
        /// </summary>
        /// <param name="source">The source</param> 
        protected virtual void fireRibbonButtonDown(RibbonButton source)
        {
            if (source == null)
                return;

            if (RibbonButtonDown != null)
                RibbonButtonDown(source);
        }

        /// <summary>
        /// Fires the RibbonButtonClicked-event.
        /// </summary>
        /// <param name="source">The source</param> 
        protected virtual void fireRibbonButtonClicked(RibbonButton source)
        {
            if (source == null)
                return;

            if (RibbonButtonClicked != null)
                RibbonButtonClicked(source);
        }

        #endregion
    }
}
