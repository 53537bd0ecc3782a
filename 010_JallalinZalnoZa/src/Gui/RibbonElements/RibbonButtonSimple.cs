/*
 * RibbonButtonSimple draws a button from a three-part skin (left cap, stretched middle, right cap)
 * with a centered icon, a label beneath and an optional drop-down arrow. Its mouse handlers turn
 * events into state flags through setState, which keeps the Selected flag, and return true when
 * the pointer is inside Bounds so the Ribbon stops forwarding the event to later buttons in that
 * row. CustomPaint reads those flags to pick the skin image and text brush. The size is set when
 * the base constructor calls MeasureButton, from the icon and text measured against the fixed
 * ribbon design.
 */
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    class RibbonButtonSimple : RibbonButton
    {
        /// <summary>
        /// Ctor, sets text-attribute and measures the button.
        /// </summary>
        /// <param name="text">Label of the button</param>
        internal RibbonButtonSimple(string text)
            : base(text)
        {
        }

        /// <summary>
        /// Ctor, sets text-/icon-attributes and measures the button.
        /// </summary>
        /// <param name="text">Label of the button</param>
        /// <param name="icon">PNG-icon of the button</param>
        internal RibbonButtonSimple(string text, Image icon)
            : base(text, icon)
        {
        }

        /// <summary>
        /// Stores the badge text directly, without SetBadgeText's zero check or number parsing; a
        /// null or empty text draws no badge.
        /// </summary>
        internal RibbonButtonSimple(string text, string badgeText, Image icon)
            : base(text, icon)
        {
            this.badgeText = badgeText;
        }

        #region Overrides

        /// <summary>
        /// Handles MouseDown-event, is only executed if button is enabled
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal override bool MouseDown(MouseEventArgs e)
        {
            // A disabled button drops to Standard, clearing Selected too because State is assigned
            // directly rather than through setState, and still reports a press inside its bounds
            // as handled, so the press goes no further in that row.
            if (!Enabled)
            {
                State = possibleStates.Standard;
                if (Bounds.Contains(e.Location))
                    return true;
                else
                    return false;
            }
            

            // Only the left button counts; any other press returns false and leaves the state
            // alone.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (Bounds.Contains(e.Location))
                {
                    // Selected survives: a focused button that is pressed becomes MouseDown |
                    // Selected, and CustomPaint then shows the Selected skin because Selected is
                    // checked first.
                    setState(possibleStates.MouseDown);
                    fireRibbonButtonDown(this);
                    return true;
                }
            }
            
            return false;
        }

        /// <summary>
        /// Handles MouseUp-event, is only executed if button is enabled
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal override bool MouseUp(MouseEventArgs e)
        {
            if (this.Enabled == false)
            {
                this.State = possibleStates.Standard;
                if (Bounds.Contains(e.Location))
                    return true;
                else
                    return false;
            }
            
            // Releasing inside returns to the hover look; releasing outside returns to Standard
            // but reports false, so other buttons still see the release.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (Bounds.Contains(e.Location))
                {
                    setState(possibleStates.MouseOver);
                    return true;
                }
                else
                {
                    setState(possibleStates.Standard);
                }
            }
            
            return false;
        }

        /// <summary>
        /// Handles MouseClick-event, is only executed if button is enabled
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal override bool MouseClick(MouseEventArgs e)
        {
            // Disabled buttons swallow clicks inside their bounds without raising
            // RibbonButtonClicked.
            if (this.Enabled == false)
            {
                if (Bounds.Contains(e.Location))
                    return true;
                else
                    return false;
            }
            
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (Bounds.Contains(e.Location))
                {   
                    fireRibbonButtonClicked(this);
                    return true;
                }                
            }   
            
            return false;
        }

        /// <summary>
        /// Handles MouseMove-event, is only executed if button is enabled
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        internal override void MouseMove(MouseEventArgs e)
        {
            if (!Enabled)
            {
                State = possibleStates.Standard;
                return;
            }
            
            // Dragging with the left button held shows the pressed look only while the pointer
            // stays inside; with no button held it shows the hover look inside and Standard
            // outside.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (Bounds.Contains(e.Location))
                    setState(possibleStates.MouseDown);
                else
                    setState(possibleStates.Standard);
            }
            else
            {
                if (Bounds.Contains(e.Location))
                    setState(possibleStates.MouseOver);
                else
                    setState(possibleStates.Standard);
            }
        }

        /// <summary>
        /// Handles MouseLeave-event
        /// </summary>
        /// <param name="e">See EventArgs</param>
        internal override void MouseLeave(EventArgs e)
        {
            if (!Enabled)
            {
                State = possibleStates.Standard;
                return;
            }

            // Resets to Standard while keeping Selected.
            setState(possibleStates.Standard);
        }

        #endregion

        #region Abstract methods

        /// <summary>
        /// Paints a RibbonButtonSimple
        /// </summary>
        /// <param name="g">The Graphics to paint to</param>
        /// <param name="design">Reference to RibbonDesign, see RibbonDesign</param>
        protected override void CustomPaint(Graphics g, RibbonDesign design)
        {
            // This gray brush is replaced in every branch below.
            SolidBrush currentTextBrush = new SolidBrush(Color.FromArgb(170, 170, 170));
            // States are checked in precedence order: an open drop-down, then Selected, MouseDown,
            // MouseOver and Standard, so the first matching flag wins. Each branch sets
            // ActiveImage on the three skin images of the shared design, which must happen before
            // their Image properties are read below.
            if (hasDropDown && dropDownOpen)
            {
                design.Images.SimpleButtonLeft.ActiveImage = EnumImage.MouseDown;
                design.Images.SimpleButtonMiddle.ActiveImage = EnumImage.MouseDown;
                design.Images.SimpleButtonRight.ActiveImage = EnumImage.MouseDown;
                currentTextBrush = design.ButtonText.MouseDown;
            }
            else if ((state & possibleStates.Selected) == possibleStates.Selected)
            {
                design.Images.SimpleButtonLeft.ActiveImage = EnumImage.Selected;
                design.Images.SimpleButtonMiddle.ActiveImage = EnumImage.Selected;
                design.Images.SimpleButtonRight.ActiveImage = EnumImage.Selected;
                currentTextBrush = design.ButtonText.Selected;
            }
            else if ((state & possibleStates.MouseDown) == possibleStates.MouseDown)
            {
                design.Images.SimpleButtonLeft.ActiveImage = EnumImage.MouseDown;
                design.Images.SimpleButtonMiddle.ActiveImage = EnumImage.MouseDown;
                design.Images.SimpleButtonRight.ActiveImage = EnumImage.MouseDown;
                currentTextBrush = design.ButtonText.MouseDown;
            }
            else if ((state & possibleStates.MouseOver) == possibleStates.MouseOver)
            {
                design.Images.SimpleButtonLeft.ActiveImage = EnumImage.MouseOver;
                design.Images.SimpleButtonMiddle.ActiveImage = EnumImage.MouseOver;
                design.Images.SimpleButtonRight.ActiveImage = EnumImage.MouseOver;
                currentTextBrush = design.ButtonText.MouseOver;
            }
            else
            {
                design.Images.SimpleButtonLeft.ActiveImage = EnumImage.Standard;
                design.Images.SimpleButtonMiddle.ActiveImage = EnumImage.Standard;
                design.Images.SimpleButtonRight.ActiveImage = EnumImage.Standard;
                currentTextBrush = design.ButtonText.Standard;
            }

            Image leftImage = design.Images.SimpleButtonLeft.Image;
            Image middleImage = design.Images.SimpleButtonMiddle.Image;
            Image rightImage = design.Images.SimpleButtonRight.Image;

            // The skin is drawn only when all three images exist; otherwise just the text, icon
            // and arrow appear.
            if ((leftImage != null) && (middleImage != null) && (rightImage != null))
            {
                // Parallelogram points (upper-left, upper-right, lower-left) stretch the middle
                // image between the caps over the full button height.
                Point[] stretchedButton = new Point[] { new Point(Left + leftImage.Width, Top), new Point(Left + Width - rightImage.Width, Top), new Point(Left + leftImage.Width, Top + Height) };

                g.DrawImage(middleImage, stretchedButton, new Rectangle(0, 0, middleImage.Width, middleImage.Height), GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(leftImage, Left, Top, leftImage.Width, leftImage.Height);
                g.DrawImage(rightImage, Left + Width - rightImage.Width, Top, rightImage.Width, rightImage.Height);
            }

            // Disabled overrides whichever brush the state chose, while the skin still follows the
            // state.
            if (!Enabled)
                currentTextBrush = design.ButtonText.Disabled;

            // The label occupies a 15-pixel band starting 42 pixels below the button top, across
            // the full width.
            g.DrawString(text, design.ButtonText.Font, currentTextBrush, new RectangleF(Left, Top + 42, Width, 15), design.ButtonLabelStringFormat);

            if (icon != null)
            {
                // Centers the icon: a 60-wide button with a 34-wide icon gives floor(26 / 2.0) =
                // 13.
                int iconLeftPosition = (int)Math.Floor((Width - icon.Width) / 2.0);

                if (!Enabled)
                {
                    // Icons exactly 34 pixels wide are pushed down by the design's
                    // IconPadding.Top; any other width is drawn at the button top.
                    if (icon.Width == 34)
                        g.DrawImage(icon, new Rectangle(Left + iconLeftPosition, Top + design.IconPadding.Top, icon.Width, icon.Height), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, design.DisabledImageAttributes);
                    else
                        g.DrawImage(icon, new Rectangle(Left + iconLeftPosition, Top, icon.Width, icon.Height), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, design.DisabledImageAttributes);
                }
                else
                {
                    if (icon.Width == 34)
                        g.DrawImage(icon, Left + iconLeftPosition, Top + design.IconPadding.Top, icon.Width, icon.Height);
                    else
                        g.DrawImage(icon, Left + iconLeftPosition, Top, icon.Width, icon.Height);
                }
            }

            if (HasDropDown)
            {
                // The arrow is centered horizontally and placed 8 pixels above the button's bottom
                // edge.
                int iconLeftPosition = (int)Math.Floor((Width - design.Images.DropDownArrow.Width) / 2.0);

                if (!Enabled)
                {
                    g.DrawImage(design.Images.DropDownArrow, new Rectangle(Left + iconLeftPosition, Top + Height - 8, design.Images.DropDownArrow.Width, design.Images.DropDownArrow.Height), 0, 0, design.Images.DropDownArrow.Width, design.Images.DropDownArrow.Height, GraphicsUnit.Pixel, design.DisabledImageAttributes);
                }
                else
                {
                    g.DrawImage(design.Images.DropDownArrow, Left + iconLeftPosition, Top + Height - 8, design.Images.DropDownArrow.Width, design.Images.DropDownArrow.Height);
                }
            }
        }

        /// <summary>
        /// Measures the button, including text, icon etc.
        /// </summary>
        protected override void MeasureButton()
        {
            // Measurement uses the fixed ribbon design, regardless of the design later passed to
            // CustomPaint.
            RibbonDesign design = DesignLibrary.RibbonFixedDesign;

            Top = 0;
            Height = design.RibbonHeight;
            // Width ends as the largest of 20, icon width plus 10 and text width plus 10: a
            // 34-wide icon gives 44 and a label measuring 57.6 gives 57 + 10 = 67, so Width is 67.
            Width = 20;

            if (icon != null)
                Width = Math.Max(Width, icon.Width + 10);
            
            // A 1-by-1 bitmap supplies a Graphics for MeasureString, since the button has no
            // drawing surface of its own.
            SizeF stringsize = Graphics.FromImage(new Bitmap(1, 1)).MeasureString(text, design.ButtonText.Font);
            Width = Math.Max(Width, (int)stringsize.Width + 10);
        }

        #endregion
    }
}
