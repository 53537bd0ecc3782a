/*
 * Ribbon lays out its RibbonElements across its width, moves the lowest-priority RibbonButtons
 * that don't fit into a second row, forwards mouse events to the buttons, and paints everything
 * through an offscreen bitmap. Add and OnSizeChanged both rerun adjustElements, which rebuilds
 * visibleElements and secondRowElements from elements and sets each element's Left and Top.
 * OnSizeChanged also marks the buffer stale and recomputes the stretched background areas that
 * OnPaint draws into. Hovering grows the control to two RibbonHeights when a second row exists,
 * and leaving shrinks it back; each height change fires OnSizeChanged again. design is
 * dereferenced in layout, painting and mouse handling, so it must be set before elements are added
 * or the size changes.
 */
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.Asset_Report;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.RibbonElements
{
    /// <summary>
    /// Base implementation of a Ribbon, serves as a container for RibbonElements (buttons attached to one Ribbon are perceived as a RibbonGroup)
    /// </summary>
    abstract class Ribbon : Control
    {
        Bitmap buffer = null; //!< Offline image of Ribbon
        /// <summary>
        /// Set to false by OnSizeChanged so the next OnPaint allocates a new bitmap matching the
        /// current Width and Height.
        /// </summary>
        bool bufferValid = false; //!< Whether or not the Ribbon needs repainting
        protected RibbonDesign design; //!< RibbonDesign currently rendered, see RibbonDesign
        /// <summary>
        /// Three points (upper-left, upper-right, lower-left) of the band between the left and
        /// right background caps on the first row; the second-row array is the same band shifted
        /// down by RibbonHeight.
        /// </summary>
        Point[] stretchedBackgroundArea = null; //!< Background area
        Point[] stretchedBackgroundAreaSecondRow = null; //!< Background area
        protected static DropDownForm dropDownForm = null; //!< The generic DropDownForm shared between of all RibbonButtons. A new RibbonButton should not call dropDownForm.Hide().
        /// <summary>
        /// Every element passed to Add, in insertion order; the two row lists are rebuilt from it
        /// on each layout.
        /// </summary>
        List<RibbonElement> elements = new List<RibbonElement>();

        List<RibbonElement> visibleElements = new List<RibbonElement>(); //!< RibbonElements whose location is on top of the Ribbon
        List<RibbonElement> secondRowElements = new List<RibbonElement>(); //!< RibbonElements whose locations are on the bottom of the Ribbon

        /// <summary>
        /// Ctor, sets some default attributes.
        /// </summary>
        internal Ribbon()
        {
            BackColor = GeneralDesign.Instance.PanelBackColor;
            // The form is static, so each new Ribbon replaces it and all Ribbons then refer to the
            // one created last.
            dropDownForm = new DropDownForm(this.FindForm());
        }

        /// <summary>
        /// Adds a RibbonElement to the Ribbon
        /// </summary>
        /// <param name="element">The RibbonElement to add</param>
        protected void Add(RibbonElement element)
        {
            // Null elements are ignored; the same element added twice is listed twice.
            if (element == null)
                return;           

            elements.Add(element);
            
            // Layout is recomputed after each addition, so positions are valid as soon as Add
            // returns.
            adjustElements();
        }



        /// <summary>
        /// Handles MouseClick-event, are forwarded to RibbonButtons
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            {
                base.OnMouseClick(e);

                // Forwarding stops at the first button in a row that reports the event as handled,
                // meaning the point lies inside its bounds; the second row is searched
                // independently, so each row can handle the event once.
                for (int i = 0; i < visibleElements.Count; i++)
                    if ((visibleElements[i] is RibbonButton) && (visibleElements[i] as RibbonButton).MouseClick(e))
                        break;

                for (int i = 0; i < secondRowElements.Count; i++)
                    if ((secondRowElements[i] is RibbonButton) && (secondRowElements[i] as RibbonButton).MouseClick(e))
                        break;
            }
        }

        /// <summary>
        /// Handles MouseDown-event, is forwarded to RibbonButtons
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            {
                base.OnMouseDown(e);

                for (int i = 0; i < visibleElements.Count; i++)
                    if ((visibleElements[i] is RibbonButton) && (visibleElements[i] as RibbonButton).MouseDown(e))
                        break;

                for (int i = 0; i < secondRowElements.Count; i++)
                    if ((secondRowElements[i] is RibbonButton) && (secondRowElements[i] as RibbonButton).MouseDown(e))
                        break;
            }
        }

        /// <summary>
        /// Handles MouseUp-event, is forwarded to RibbonButtons
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            {
                base.OnMouseUp(e);
                for (int i = 0; i < visibleElements.Count; i++)
                {
                    if ((visibleElements[i] is RibbonButton) && (visibleElements[i] as RibbonButton).MouseUp(e))
                        break;
                }
            }
        }

        /// <summary>
        /// Handles MouseMove-event, is forwarded to RibbonButtons
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            {
                base.OnMouseMove(e);
                for (int i = 0; i < visibleElements.Count; i++)
                {
                    if (visibleElements[i] is RibbonButton)
                        (visibleElements[i] as RibbonButton).MouseMove(e);
                }
                for (int i = 0; i < secondRowElements.Count; i++)
                {
                    if (secondRowElements[i] is RibbonButton)
                        (secondRowElements[i] as RibbonButton).MouseMove(e);
                }
                // While the pointer is over the Ribbon it expands to two rows if any button
                // overflowed, exposing the second row; BringToFront keeps the expanded part above
                // sibling controls.
                if (secondRowElements.Count > 0)
                    this.Height = design.RibbonHeight * 2;
                else
                    this.Height = design.RibbonHeight;
                this.BringToFront();
            }
        }

        /// <summary>
        /// Handles MouseLeave-event, is forwarded to RibbonButtons<br />
        /// Changes state of RibbonButtons to NEUTRAL
        /// </summary>
        /// <param name="e">See MouseEventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            {
                base.OnMouseLeave(e);

                for (int i = 0; i < visibleElements.Count; i++)
                {
                    if (visibleElements[i] is RibbonButton)
                        (visibleElements[i] as RibbonButton).MouseLeave(e);
                }
                for (int i = 0; i < secondRowElements.Count; i++)
                {
                    if (secondRowElements[i] is RibbonButton)
                        (secondRowElements[i] as RibbonButton).MouseLeave(e);
                }
                // Collapses to one row whenever the pointer leaves, hiding the second row again.
                this.Height = design.RibbonHeight;
            }
        }

        /// <summary>
        /// Fires a Paint-call to RibbonElement, only if necessary
        /// </summary>
        /// <param name="source">Target RibbonElement</param>
        protected void RibbonElementInvalidate(RibbonElement source)
        {
            if (source == null)
                return;

            // Invalidating only the element's bounds gives OnPaint a clip rectangle covering just
            // that element, so only elements intersecting it are redrawn.
            this.Invalidate(source.Bounds);
        }

        /// <summary>
        /// 获取Fact Sheet类型的简单按钮和头部。
        /// </summary>
        /// <param name="factSheets">The factSheet list to process</param>
        /// <param name="setHeader">Set the dropdown header name</param>
        /// <param name="buttonClickedEventHandler">Set actions when button clicked.</param>
        internal void GetFactSheetSimpleButtons(List<FactSheetType> factSheets, string setHeader, DropDownButtonClickedHandler buttonClickedEventHandler)
        {
            // Appends a header followed by one non-toggle button per fact sheet to the shared
            // drop-down form; nothing already in the form is removed. Each button's Tag holds its
            // FactSheetType so the click handler can tell which sheet was chosen.
            DropDownHeader header = new DropDownHeader(setHeader);
            dropDownForm.AddElement(header);

            factSheets.ForEach(oneFactSheet =>
            {
                DropDownSingleLineButton button = new DropDownSingleLineButton(oneFactSheet.Name, true);
                button.ToggleButton = false;
                button.DisplayCheckboxIcon = false;
                button.DropDownButtonClicked += buttonClickedEventHandler;
                button.Tag = oneFactSheet;
                dropDownForm.AddElement(button);
            });
        }

        /// <summary>
        /// Handles OnPaintBackground-event
        /// </summary>
        /// <param name="e">See PaintEventArgs</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draws the last rendered buffer as the background so the area doesn't flash to
            // BackColor between paints; if the control has grown beyond the buffer it is cleared
            // first so the uncovered strip gets BackColor.
            if (buffer != null)
            {
                if ((this.Width > buffer.Width) || (Height > buffer.Height))
                    e.Graphics.Clear(BackColor);
                e.Graphics.DrawImageUnscaled(buffer, 0, 0, buffer.Width, buffer.Height);
            }
            else
            {
                e.Graphics.Clear(BackColor);
            }
        }

        /// <summary>
        /// Handles OnPaint-event
        /// </summary>
        /// <param name="e">See PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // If no buffer exists, try to create it here
                if ((buffer == null) || !bufferValid)
                {
                    // A control with zero width or height can't back a Bitmap, so painting is
                    // skipped until it has a size.
                    if ((Width <= 0) || (Height <= 0))
                        return;

                    // OnSizeChanged also invalidates the whole control, so the fresh bitmap is
                    // filled on its first paint.
                    buffer = new Bitmap(Width, Height);
                    bufferValid = true;
                }

                Graphics g = Graphics.FromImage(buffer);

                //If the clipping region isn't taken into consideration, for some reason, RibbonElement on top of other 
                //RibbonElements will always be erased...
                g.FillRectangle(new SolidBrush(BackColor), e.ClipRectangle);

                // The middle image is drawn into the parallelogram from stretchedBackgroundArea,
                // filling the band between the caps; the left and right caps are then drawn
                // unscaled at the two ends.
                g.DrawImage(design.Images.BackgroundMiddle, stretchedBackgroundArea, new Rectangle(0, 0, design.Images.BackgroundMiddle.Width, design.Images.BackgroundMiddle.Height), GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(design.Images.BackgroundLeft, 0, 0, design.Images.BackgroundLeft.Width, design.Images.BackgroundLeft.Height);
                g.DrawImage(design.Images.BackgroundRight, this.Width - design.Images.BackgroundRight.Width, 0, design.Images.BackgroundRight.Width, design.Images.BackgroundRight.Height);

                // The second-row background is drawn only when buttons overflowed, offset down by
                // RibbonHeight.
                if (secondRowElements.Count > 0)
                {
                    g.DrawImage(design.Images.BackgroundMiddle, stretchedBackgroundAreaSecondRow, new Rectangle(0, 0, design.Images.BackgroundMiddle.Width, design.Images.BackgroundMiddle.Height), GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                    g.DrawImage(design.Images.BackgroundLeft, 0, design.RibbonHeight, design.Images.BackgroundLeft.Width, design.Images.BackgroundLeft.Height);
                    g.DrawImage(design.Images.BackgroundRight, this.Width - design.Images.BackgroundRight.Width, design.RibbonHeight, design.Images.BackgroundRight.Width, design.Images.BackgroundRight.Height);
                }

                // Only elements intersecting the clip rectangle are repainted into the buffer; the
                // rest of the buffer keeps its earlier pixels.
                for (int i = 0; i < visibleElements.Count; i++)
                    if (e.ClipRectangle.IntersectsWith(visibleElements[i].Bounds))
                        visibleElements[i].Paint(g, design);
                for (int i = 0; i < secondRowElements.Count; i++)
                    if (e.ClipRectangle.IntersectsWith(secondRowElements[i].Bounds))
                        secondRowElements[i].Paint(g, design);

                g.Dispose();
                e.Graphics.DrawImage(buffer, 0, 0, buffer.Width, buffer.Height);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles OnSizeChanged-event
        /// </summary>
        /// <param name="e">See EventArgs</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.bufferValid = false;
            // Example: Width 500, both caps 10 wide, RibbonHeight 60 gives (10,0), (490,0),
            // (10,60) for the first row and (10,60), (490,60), (10,120) for the second.
            stretchedBackgroundArea = new Point[] { new Point(design.Images.BackgroundLeft.Width, 0), new Point(this.Width - design.Images.BackgroundRight.Width, 0), new Point(design.Images.BackgroundLeft.Width, design.RibbonHeight) };
            stretchedBackgroundAreaSecondRow = new Point[] { new Point(design.Images.BackgroundLeft.Width, design.RibbonHeight), new Point(this.Width - design.Images.BackgroundRight.Width, design.RibbonHeight), new Point(design.Images.BackgroundLeft.Width, design.RibbonHeight * 2) };
            adjustElements();
            Invalidate();
        }

        /// <summary>
        /// Adjusts the RibbonElements, positions and priority
        /// </summary>
        private void adjustElements()
        {
            visibleElements.Clear();
            secondRowElements.Clear();

            for (int i = 0; i < elements.Count; i++)
                visibleElements.Add(elements[i]);

            // Width needed for one row: a padding before the first element plus each element's
            // width and a trailing padding.
            int currentPosition = design.ButtonPadding;
            for (int i = 0; i < visibleElements.Count; i++)
                currentPosition += visibleElements[i].Width + design.ButtonPadding;

            // Removes the lowest-priority element until the row fits; with equal priorities the
            // earlier one goes first because the comparison is strict. Example: Width 200, padding
            // 5, A (width 80, priority 3), B (60, priority 1), C (70, priority 2) need 5+85+65+75
            // = 230; B is removed, leaving 165, and A is placed at Left 5 and C at 90.
            while (currentPosition > this.Width)
            {
                int lowestPriority = -1;
                int lowestPriorityIndex = -1;
                for (int i = 0; i < visibleElements.Count; i++)
                {
                    if ((lowestPriority == -1) || (visibleElements[i].Priority < lowestPriority))
                    {
                        lowestPriority = visibleElements[i].Priority;
                        lowestPriorityIndex = i;
                    }
                }

                // Ends the loop when no elements remain, as happens when Width is below the
                // padding.
                if (lowestPriorityIndex == -1)
                    break;

                currentPosition -= visibleElements[lowestPriorityIndex].Width + design.ButtonPadding;
                // Only RibbonButtons move to the second row; other overflowing elements are left
                // out of both rows and not shown.
                if (visibleElements[lowestPriorityIndex] is RibbonButton)
                    secondRowElements.Add(visibleElements[lowestPriorityIndex]);
                visibleElements.RemoveAt(lowestPriorityIndex);
            }

            currentPosition = design.ButtonPadding;
            for (int i = 0; i < visibleElements.Count; i++)
            {
                visibleElements[i].Left = currentPosition;
                visibleElements[i].Top = 0;

                currentPosition += visibleElements[i].Width + design.ButtonPadding;
            }

            currentPosition = design.ButtonPadding;
            for (int i = 0; i < secondRowElements.Count; i++)
                currentPosition += secondRowElements[i].Width + design.ButtonPadding;

            // The second row uses the same priority rule, but elements that still don't fit are
            // dropped, since there is no third row.
            while (currentPosition > this.Width)
            {
                int lowestPriority = -1;
                int lowestPriorityIndex = -1;
                for (int i = 0; i < secondRowElements.Count; i++)
                {
                    if ((lowestPriority == -1) || (secondRowElements[i].Priority < lowestPriority))
                    {
                        lowestPriority = secondRowElements[i].Priority;
                        lowestPriorityIndex = i;
                    }
                }

                if (lowestPriorityIndex == -1)
                    break;

                currentPosition -= secondRowElements[lowestPriorityIndex].Width + design.ButtonPadding;
                secondRowElements.RemoveAt(lowestPriorityIndex);
            }

            currentPosition = design.ButtonPadding;
            for (int i = 0; i < secondRowElements.Count; i++)
            {
                secondRowElements[i].Left = currentPosition;
                // Second-row elements sit one RibbonHeight down, which is visible only while
                // OnMouseMove has expanded the control.
                secondRowElements[i].Top = design.RibbonHeight;

                currentPosition += secondRowElements[i].Width + design.ButtonPadding;
            }
        }
    }
}
