/*
 * Draws an owner-drawn text row with no window of its own and turns mouse events into changes of
 * its look. The mouse handlers share one state field through setState, and its return value tells
 * the caller whether anything visible changed. The selected flag is kept apart from that state and
 * outranks it when painting. A left click inside the bounds first calls SelectButton on the panel
 * passed in, and only then raises the click event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.Controls;

namespace Jallalin.ZalnoZa.Gui.Preferences
{
	internal enum PreferencesButtonState
	{
		Standard,
		MouseOver,
		MouseDown
	}

	internal delegate void PreferencesButtonClickHandler(PreferencesButton button);

	/// <summary>
	/// One page entry in a PreferencesButtonPanel: a full-width row with a caption. The panel
	/// stacks the rows (Top), forwards the mouse to them and repaints when a handler returns true;
	/// a click selects the row in the panel and raises PreferencesButtonClick.
	/// </summary>
	internal class PreferencesButton
	{
		protected string text;
		protected int left;
		protected int top;
		/// <summary>
		/// The row is 100 by 25 pixels until the owner sets Width or Height.
		/// </summary>
		protected int width = 100;
		protected int height = 25;
		/// <summary>
		/// Set from outside. When true it decides the background, whatever the hover or press
		/// state.
		/// </summary>
		private bool selected;
		private PreferencesButtonState state = PreferencesButtonState.Standard;

		private static readonly Font textFont = new Font("Arial", 9F);
		private static readonly Brush textBrush = new SolidBrush(Color.FromArgb(80, 80, 80));
		private static readonly Brush selectedBrush = new SolidBrush(Color.FromArgb(200, 200, 200));
		private static readonly Brush mouseOverBrush = new SolidBrush(Color.FromArgb(225, 225, 225));
		private static readonly Brush mouseDownBrush = new SolidBrush(Color.FromArgb(195, 195, 195));

		public event PreferencesButtonClickHandler PreferencesButtonClick;

		public PreferencesButton(string text)
		{
			this.text = text;
		}

		public string Text
		{
			get { return text; }
		}

		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		public int Left
		{
			get { return left; }
			set { left = value; }
		}

		public int Top
		{
			get { return top; }
			set { top = value; }
		}

		public int Width
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// Bounds and DrawElement read this property, not the field, so an override changes both
		/// hit-testing and painting.
		/// </summary>
		public virtual int Height
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// Bounds is rebuilt on each call. With Top 50 and the default size it is (0, 50, 100, 25),
		/// so Contains accepts y from 50 up to 74.
		/// </summary>
		public Rectangle Bounds
		{
			get { return new Rectangle(Left, Top, Width, Height); }
		}

		public virtual void DrawElement(Graphics g)
		{
			// Selected outranks pressed, and pressed outranks hover. In the Standard state nothing
			// is filled.
			Brush back = selected ? selectedBrush
				: state == PreferencesButtonState.MouseDown ? mouseDownBrush
				: state == PreferencesButtonState.MouseOver ? mouseOverBrush
				: null;
			if (back != null)
				g.FillRectangle(back, Bounds);

			StringFormat format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter };
			// The text is inset 10 pixels on the left and stops 5 short on the right, so with Left
			// 0 and Width 100 it spans x 10 to 95.
			g.DrawString(text, textFont, textBrush, new Rectangle(Left + 10, Top, Width - 15, Height), format);
		}

		public virtual bool MouseClick(MouseEventArgs e, PreferencesButtonPanel sender)
		{
			// The bitwise test also accepts a left click made while other buttons are held.
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left || !Bounds.Contains(e.Location))
				return false;

			sender.SelectButton(this);
			if (PreferencesButtonClick != null)
				PreferencesButtonClick(this);
			return true;
		}

		/// <summary>
		/// Returns true for any left press inside the row, even when it was already pressed, unlike
		/// the handlers that return setState's result.
		/// </summary>
		public virtual bool MouseDown(MouseEventArgs e)
		{
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left || !Bounds.Contains(e.Location))
				return false;
			setState(PreferencesButtonState.MouseDown);
			return true;
		}

		public virtual bool MouseUp(MouseEventArgs e)
		{
			// Does not check which button was released, so any release clears a pressed look.
			return setState(Bounds.Contains(e.Location) ? PreferencesButtonState.MouseOver : PreferencesButtonState.Standard);
		}

		/// <summary>
		/// Returns true when the look changed, so the panel repaints.
		/// </summary>
		public virtual bool MouseMove(MouseEventArgs e)
		{
			// Leaving the bounds drops the pressed look even while the button is held; moving back
			// in with it held restores it.
			if (!Bounds.Contains(e.Location))
				return setState(PreferencesButtonState.Standard);
			return setState((e.Button & MouseButtons.Left) == MouseButtons.Left ? PreferencesButtonState.MouseDown : PreferencesButtonState.MouseOver);
		}

		public virtual bool MouseLeave(EventArgs e)
		{
			return setState(PreferencesButtonState.Standard);
		}

		/// <summary>
		/// Returns false when the state is repeated, so two hover moves in a row give true and then
		/// false, and the second needs no repaint.
		/// </summary>
		private bool setState(PreferencesButtonState newState)
		{
			if (state == newState)
				return false;
			state = newState;
			return true;
		}
	}
}
