using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Preferences;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    /// <summary>
    /// Holds a number of preferences buttons and delegates all the events down to them for buttons that were clicked
    /// </summary>
    class PreferencesButtonPanel: Panel
    {
        /// <summary>
        /// Initializes the settings for the panel
        /// </summary>
        public PreferencesButtonPanel()
        {
            this.BackColor = Color.White;
            this.Size = new Size(100, 30);
            this.BorderStyle = BorderStyle.FixedSingle;
            // Double buffering on the control avoids flicker; the background and foreground are
            // also drawn from the bitmap buffer below.
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// Contains all the buttons (pages)
        /// </summary>
        List<PreferencesButton> buttons = new List<PreferencesButton>();
        /// <summary>
        /// Adds a button to the list. Recalculate layout accordingly
        /// </summary>
        /// <param name="button"></param>
        internal void AddButton(PreferencesButton button)
        {
            buttons.Add(button);
            // Every added button shifts the stacking, so positions are recomputed on each add, in
            // insertion order.
            CalculateLayout();
        }

        /// <summary>
        /// Unselects all buttons
        /// </summary>
        internal void UnselectButtons()
        {
            foreach(PreferencesButton b in buttons)
            {
                b.Selected = false;
            }
        }
        /// <summary>
        /// Selects the specified button
        /// </summary>
        /// <param name="button">The button to select</param>
        internal void SelectButton(PreferencesButton button)
        {
            // An already selected button returns early, so focus is not taken and the other
            // buttons are left as they are.
            if (button.Selected) return;
            button.Selected = true; // select the specified button

            // Focus moves to the panel before the other buttons are unselected, so a text box on
            // the previous page commits its value while it is still shown.
            this.Focus(); // Remove focus from other items so that their text boxes, if any, will update
            
            // unselect all other buttons
            foreach(PreferencesButton b in buttons)
            {
                if(b!=button)
                {
                    b.Selected = false;
                }
            }
        }
        /// <summary>
        /// Simple layout method, puts all the buttons underneath each other and no more
        /// </summary>
        void CalculateLayout()
        {
            int top = 0;
            foreach(PreferencesButton button in buttons)
            {
                // Only Top is set; left position and width are left to each button, and the panel
                // height is not adjusted to the total.
                button.Top = top; // place the button below the previous one
                top += button.Height; // increase the height for the next button
            }
        }

        /// <summary>
        /// A 1x1 placeholder is used until the first resize, which disposes it and sets it to null
        /// so that OnPaint creates a bitmap of the real size.
        /// </summary>
        Bitmap buffer = new Bitmap(1, 1);
        /// <summary>
        /// Draws the control background using a buffer for speed
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // With no buffer, such as after a resize before the next paint, the background is
            // cleared to the back colour.
            if (buffer == null)
            {
                e.Graphics.Clear(this.BackColor);
                return;
            }

            e.Graphics.DrawImage(buffer, 0, 0);
        }

        /// <summary>
        /// Draws the control using a buffer for speed
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (buffer == null)
            {
                // A bitmap cannot be created with a zero or negative size, so painting is skipped
                // while the control is collapsed.
                if (this.Width <= 0 || this.Height <= 0) return;
                buffer = new Bitmap(this.Width, this.Height);
            }
            if (buffer == null) return;
            // The whole buffer is redrawn on every paint, with all buttons in list order, and then
            // copied to the screen.
            Graphics g = Graphics.FromImage(buffer);
            g.Clear(this.BackColor);
            foreach (PreferencesButton button in buttons)
            {
                button.DrawElement(g);
            }
            e.Graphics.DrawImage(buffer, 0, 0);
        }

        /// <summary>
        /// When the control changes size, redraw it
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if(buffer!=null)
            {
                // The old bitmap is disposed because its size no longer matches; the next paint
                // creates a new one.
                buffer.Dispose();
                buffer = null;
            }
            // base.OnSizeChanged is not called, so the SizeChanged event is not raised for this
            // panel.
            this.Invalidate();
        }



        /// <summary>
        /// Send the MouseClick event to the child buttons
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for(int i=0;i<buttons.Count; ++i)
            {
                // The first button that handles the click stops the loop, so a click reaches at
                // most one button.
                if(buttons[i].MouseClick(e, this))
                {
                    this.Invalidate();
                    return;
                }
            }
        }
        /// <summary>
        /// Send the MouseDown event to the child buttons
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (PreferencesButton button in buttons)
            {
                if (button.MouseDown(e))
                {
                    this.Invalidate();
                    return;
                }
            }
        }
        /// <summary>
        /// Send the MouseUp event to the child buttons
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Any stops at the first button that returns true, so later buttons do not receive
            // MouseUp.
            if (buttons.Any(t => t.MouseUp(e)))
            {
                this.Invalidate();
            }
        }
        /// <summary>
        /// Send the MouseMove event to the child buttons
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Every button receives MouseMove and MouseLeave, unlike clicks, so hover state can
            // change on one button and clear on another.
            foreach (PreferencesButton button in buttons)
            {
                if (button.MouseMove(e))
                {
                    this.Invalidate();
                }
            }
        }
        /// <summary>
        /// Send the MouseLeave event to the child buttons
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            foreach(PreferencesButton button in buttons)
            {
                if(button.MouseLeave(e))
                {
                    this.Invalidate();
                }
            }
        }
    }
       
}
