/*
 * Implements a custom-drawn scroll bar control. An abstract base holds the value range, mouse and
 * context-menu handling, auto-repeat and double-buffered painting, and a vertical subclass
 * supplies the layout, thumb geometry and drag mapping. Every change of position goes through the
 * Value setter, which clamps into [Minimum, Maximum - LargeChange], asks the subclass to recompute
 * the thumb rectangles through CalculateThumbData, repaints and raises OnScrollBarChanged. Mouse
 * handlers hit-test the rectangles that the layout code stores in the ControlItem fields and
 * switch the design's active images between standard, hover and pressed states. The subclass
 * constructor must assign design before any paint or mouse event, because the base constructor
 * leaves it unset.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Feedback;

namespace Jallalin.ZalnoZa.Gui.ScrollBar
{

	/// <summary>
	/// Base class for horizontal- and vertical scroll bars,
	/// containing data about the thumb (the draggable "cursor"
	/// of the scroll bar). 
	/// </summary>
    internal abstract class ScrollBar : Control
    {
        #region private/protected fields
        /// <summary>
        /// Off-screen bitmap the size of the control; OnPaint draws into it and then copies it to
        /// the screen, and a size change disposes it so the next paint rebuilds it.
        /// </summary>
        protected Bitmap buffer;
        /// <summary>
        /// Images, colours and image attributes for every part; the base class reads it in paint
        /// and mouse handlers but never assigns it.
        /// </summary>
        protected ScrollBarDesign design;
        private readonly ContextMenuStrip contextMenu;

        /// <summary>
        /// Pressed flags for the two arrows and the thumb; they are set on MouseDown and all
        /// cleared on MouseUp, and MouseMove uses them to decide between hover and pressed images.
        /// </summary>
        protected bool arrowNegativeIsDown = false;
        protected bool arrowPositiveIsDown = false;
        protected bool thumbIsDown = false;
        /// <summary>
        /// Pointer position and value captured when a thumb drag starts; valueFromDrag measures
        /// every move from these, so rounding does not build up over many small moves.
        /// </summary>
        protected Point positionBeforeDrag;
        protected int valueBeforeDrag;
        protected ScrollOrientation scrollOrientation;

        /// <summary>
        /// Current position; the Value setter keeps it between minimum and maximum - largeChange,
        /// or at minimum when that range is empty.
        /// </summary>
        protected int value;
        protected int minimum;
        /// <summary>
        /// Milliseconds before the first repeat while a button is held, then the interval between
        /// later repeats.
        /// </summary>
        private const int autoScrollFirstInterval = 500;
        private const int autoScrollInterval = 75;
        private enum ScrollDirection
        {
            Negative,
            Positive
        };
        private enum ScrollChange
        {
            LargeChange,
            SmallChange
        };
        /// <summary>
        /// Step that the auto-repeat timer replays on each tick, stored by startAutoScroll.
        /// </summary>
        private ScrollDirection autoScrollDirection;
        private ScrollChange autoScrollChange;
        #endregion private/protected fields

        #region public properties

        /// <summary>
        /// Raised with this scroll bar as argument after Value, Minimum or Maximum has changed the
        /// stored state; it is raised on whichever thread made the change.
        /// </summary>
        internal event ScrollBarChangedHandler OnScrollBarChanged;

        #endregion public properties

        #region constructors

        protected ToolStripMenuItem scrollHere = new ToolStripMenuItem();
        protected ToolStripMenuItem scrollStart = new ToolStripMenuItem();
        protected ToolStripMenuItem scrollEnd = new ToolStripMenuItem();
        protected ToolStripMenuItem scrollPagePositive = new ToolStripMenuItem();
        protected ToolStripMenuItem scrollPageNegative = new ToolStripMenuItem();
        protected ToolStripMenuItem scrollSmallNegative = new ToolStripMenuItem();
        protected ToolStripMenuItem scrollSmallPositive = new ToolStripMenuItem();

        /// <summary>
        /// Builds the context menu in the order jump-here, start/end, page, small step, with
        /// separators between groups, and wires mouse and timer handlers; subclasses set the item
        /// texts.
        /// </summary>
        internal ScrollBar()
		{
            contextMenu = new ContextMenuStrip();

            scrollHere.Click += scrollHere_Click;
            scrollStart.Click += scrollStart_Click;
            scrollEnd.Click += scrollEnd_Click;
            scrollPagePositive.Click += scrollPagePositive_Click;
            scrollPageNegative.Click += scrollPageNegative_Click;
            scrollSmallNegative.Click += scrollsmallNegative_Click;
            scrollSmallPositive.Click += scrollSmalllPositive_Click;

            contextMenu.Items.Add(scrollHere);
            contextMenu.Items.Add("-");
            contextMenu.Items.Add(scrollStart);
            contextMenu.Items.Add(scrollEnd);
            contextMenu.Items.Add("-");
            contextMenu.Items.Add(scrollPageNegative);
            contextMenu.Items.Add(scrollPagePositive);
            contextMenu.Items.Add("-");
            contextMenu.Items.Add(scrollSmallNegative);
            contextMenu.Items.Add(scrollSmallPositive);

			SetContextMenu();

			this.MouseDown += this.ScrollBar_MouseDown;
			this.MouseLeave += this.ScrollBar_MouseLeave;
			this.MouseMove += this.ScrollBar_MouseMove;
			this.MouseUp += this.ScrollBar_MouseUp;
            this.autoScrollTimer.Tick += this.autoScrollTimer_Tick;

        }

		/// <summary>
		/// Restores the context menu; the Enabled setter removes it while the bar is disabled.
		/// </summary>
		private void SetContextMenu() {
			this.ContextMenuStrip = contextMenu;
		}
		#endregion constructors

		#region protected fields
		/// <summary>
		/// Lays out the thumb rectangles from value, range and control size; called by the base
		/// class after every change of value, range or step.
		/// </summary>
		protected abstract void CalculateThumbData();
		/// <summary>
		/// showThumb is decided by the subclass layout from the available height, and showIcon by
		/// whether the thumb has room for its icon; OnPaint checks both.
		/// </summary>
		protected bool showIcon = true;
        protected bool showThumb = true;
        protected bool enabled = true;
		/// <summary>
		/// Hit-test and drawing rectangles filled in by the subclass layout; the thumb is drawn as
		/// start cap, middle, optional icon and end cap.
		/// </summary>
		protected ControlItem arrowNegative = new ControlItem();
		protected ControlItem arrowPositive = new ControlItem();
		protected ControlItem shaftStart = new ControlItem();
		protected ControlItem shaftEnd = new ControlItem();
		protected ControlItem thumb = new ControlItem();
		protected ControlItem thumbStart= new ControlItem();
		protected ControlItem thumbIcon = new ControlItem();
		protected ControlItem thumbMiddle= new ControlItem();
		protected ControlItem thumbEnd = new ControlItem();

		/// <summary>
		/// With maximum 1 and largeChange 1 the usable range is 0 to 0, so a fresh bar starts at
		/// value 0 and enabled.
		/// </summary>
		protected int maximum = 1;
		protected int smallChange = 1;
		protected int largeChange = 1;
		/// <summary>
		/// A Windows Forms timer, so ticks run on the UI thread and can touch the control directly.
		/// </summary>
		private readonly Timer autoScrollTimer = new Timer();
		#endregion protected fields

		#region internal properties
		/// <summary>
		/// Separate from Control.Enabled: clearing it leaves the control receiving mouse events,
		/// but every handler returns early and the context menu is removed. It changes only through
		/// Maximum or LargeChange.
		/// </summary>
		internal bool Enabled
        {
            get
            {
                return enabled;
            }
            private set
            {
                enabled = value;
                if (value)
                {
                    this.ContextMenuStrip = contextMenu;
                }
                else
                {
					this.ContextMenuStrip = null;
                }
            }
        }
        internal ScrollOrientation ScrollOrientation
        {
            get
            {
                return scrollOrientation;
            }
        }
        /// <summary>
        /// The setter clamps high first, then low, so when maximum - largeChange is below minimum
        /// the result is minimum. Example with minimum 0, maximum 100, largeChange 10: setting 95
        /// stores 90, setting -5 stores 0. Nothing is recomputed or raised when the clamped result
        /// equals the old value.
        /// </summary>
        internal int Value
        {
            get
            {
                return value;
            }
            set
            {
                int oldValue = this.value;
                this.value = Math.Min(maximum - largeChange, value);
                this.value = Math.Max(minimum, this.value);
                if (this.value != oldValue)
                {
                    CalculateThumbData();
                    this.Refresh();
                    OnScrollBarChanged?.Invoke(this);
                }
            }
        }
        /// <summary>
        /// When the current value falls below the new minimum, the change goes through Value so it
        /// is clamped and announced there; otherwise the thumb is rebuilt and the event raised
        /// directly.
        /// </summary>
        internal int Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                if (minimum != value)
                {
                    minimum = value;
                    if (this.value < minimum)
                    {
                        Value = minimum;
                    }
                    else
                    {
                        CalculateThumbData();
                        this.Refresh();
                        OnScrollBarChanged?.Invoke(this);
                    }
                }
            }
        }
        /// <summary>
        /// Re-enables or disables the bar by comparing largeChange with the new maximum. If the
        /// value now lies past the last page, assigning maximum to Value clamps it down: maximum
        /// lowered from 100 to 50 with largeChange 10 moves value 80 to 40. Invoke keeps Value and
        /// Refresh on the control's thread when the setter is called from another thread.
        /// </summary>
        internal int Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                if (maximum != value)
                {
                    maximum = value;
                    Enabled = (largeChange <= maximum) ? true : false;
                    if (this.value > Math.Max(minimum, maximum - largeChange))
                    {
                        if (InvokeRequired)
                        {
                            this.Invoke((MethodInvoker) delegate{ Value = maximum; });
                        }
                        else
                        {
                            Value = maximum;
                        }
                    }
                    else
                    {
                        CalculateThumbData();
                        if (InvokeRequired)
                        {
                            this.Invoke((MethodInvoker) delegate{ Refresh(); });
                        }
                        else
                        {
                            this.Refresh();
                        }
                        OnScrollBarChanged?.Invoke(this);
                    }
                }
            }
        }
        /// <summary>
        /// Only the thumb layout is refreshed; the value is not re-clamped because a small step
        /// does not affect the range.
        /// </summary>
        internal int SmallChange
        {
            get
            {
                return smallChange;
            }
            set
            {
                if (this.smallChange != value)
                {
                    this.smallChange = value;
                    CalculateThumbData();
                }
            }
        }
        /// <summary>
        /// A page larger than maximum disables the bar. The stored value is not re-clamped here, so
        /// it may exceed the new maximum - largeChange until the next Value assignment.
        /// </summary>
        internal int LargeChange
        {
            get
            {
                return largeChange;
            }
            set
            {
                if (largeChange != value)
                {
                    largeChange = value;
                    Enabled = (largeChange <= maximum) ? true : false;
                    CalculateThumbData();
                }
            }
        }
		#endregion internal properties

		#region context menu events
		private void scrollHere_Click(object sender, EventArgs e) {
		}
		/// <summary>
		/// Minimum is the lowest stored value.
		/// </summary>
		private void scrollStart_Click(object sender, EventArgs e) {
			this.Value = this.Minimum;
		}
		/// <summary>
		/// Maximum - LargeChange is the highest value the Value setter allows, so this jumps to the
		/// last page.
		/// </summary>
		private void scrollEnd_Click(object sender, EventArgs e) {
			this.Value = this.Maximum - this.LargeChange;
		}
		private void scrollPagePositive_Click(object sender, EventArgs e) {
			Scroll(ScrollDirection.Positive, ScrollChange.LargeChange);
		}
		private void scrollPageNegative_Click(object sender, EventArgs e) {
			Scroll(ScrollDirection.Negative, ScrollChange.LargeChange);
		}
        private void scrollSmalllPositive_Click(object sender, EventArgs e)
        {
            Scroll(ScrollDirection.Positive, ScrollChange.SmallChange);
        }
        private void scrollsmallNegative_Click(object sender, EventArgs e)
        {
            Scroll(ScrollDirection.Negative, ScrollChange.SmallChange);
        }
        #endregion context menu events

        #region mouse events
        /// <summary>
        /// Only the left button acts. The pointer is tested against the arrows, then the thumb,
        /// then the shaft on either side of the thumb; arrows and shaft take one step at once and
        /// start auto-repeat, while the thumb only records the drag start. Clicks on the other
        /// buttons or outside all these areas do nothing.
        /// </summary>
        private void ScrollBar_MouseDown(object sender, MouseEventArgs e)
        {
            if (!enabled)
            {
                return;
            }
			// Moves keyboard focus to the parent control.
			this.Parent?.Focus();
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (arrowNegative.Rectangle.Contains(e.Location))
                {
                    // A Hidden image stays hidden; only visible arrows switch to the pressed
                    // image.
                    if (design.ArrowNegative.ActiveImage != EnumImage.Hidden)
                    {
						design.ArrowNegative.ActiveImage = EnumImage.MouseDown;
                        Invalidate(arrowNegative.Rectangle);
                    }
					arrowNegativeIsDown = true;
					Scroll(ScrollDirection.Negative, ScrollChange.SmallChange);
					startAutoScroll(ScrollDirection.Negative, ScrollChange.SmallChange);
				}
                else if (arrowPositive.Rectangle.Contains(e.Location))
                {
                    if (design.ArrowPositive.ActiveImage != EnumImage.Hidden)
                    {
						design.ArrowPositive.ActiveImage = EnumImage.MouseDown;
                        Invalidate(arrowPositive.Rectangle);
                    }
					arrowPositiveIsDown = true;
					Scroll(ScrollDirection.Positive, ScrollChange.SmallChange);
					startAutoScroll(ScrollDirection.Positive, ScrollChange.SmallChange);
				}
                else if (thumb.Rectangle.Contains(e.Location))
                {
                    if (design.ThumbStart.ActiveImage != EnumImage.Hidden)
                    {
						design.ThumbStart.ActiveImage = EnumImage.MouseDown;
						design.ThumbMiddle.ActiveImage = EnumImage.MouseDown;
						design.ThumbIcon.ActiveImage = EnumImage.MouseDown;
						design.ThumbEnd.ActiveImage = EnumImage.MouseDown;
						Invalidate(thumb.Rectangle);
                    }
					thumbIsDown = true;
                    positionBeforeDrag = e.Location;
                    valueBeforeDrag = value;
                }
                else if (scrollOrientation == ScrollOrientation.VerticalScroll && e.Y < thumb.Y && e.Y > arrowNegative.Y + arrowNegative.Height)
                {
					Scroll(ScrollDirection.Negative, ScrollChange.LargeChange);
                    startAutoScroll(ScrollDirection.Negative, ScrollChange.LargeChange);
                }
                else if (scrollOrientation == ScrollOrientation.VerticalScroll && e.Y > thumb.Y + thumb.Height && e.Y < arrowPositive.Y)
                {
					Scroll(ScrollDirection.Positive, ScrollChange.LargeChange);
                    startAutoScroll(ScrollDirection.Positive, ScrollChange.LargeChange);
                }
                else if (scrollOrientation != ScrollOrientation.VerticalScroll && e.X < thumb.X && e.X > arrowNegative.X + arrowNegative.Width)
                {
					Scroll(ScrollDirection.Negative, ScrollChange.LargeChange);
                    startAutoScroll(ScrollDirection.Negative, ScrollChange.LargeChange);
                }
                else if (scrollOrientation != ScrollOrientation.VerticalScroll && e.X > thumb.X + thumb.Width && e.X < arrowPositive.X)
                {
                    Scroll(ScrollDirection.Positive, ScrollChange.LargeChange);
                    startAutoScroll(ScrollDirection.Positive, ScrollChange.LargeChange);
                }
            }
        }
        /// <summary>
        /// Puts every part back to its standard image. Pressed flags and the auto-repeat timer are
        /// left alone, so they stay active until MouseUp.
        /// </summary>
        private void ScrollBar_MouseLeave(object sender, EventArgs e)
        {
            if (!enabled)
            {
                return;
            }
            if (design.ArrowNegative.ActiveImage != EnumImage.Standard)
            {
				design.ArrowNegative.ActiveImage = EnumImage.Standard;
				Invalidate(arrowNegative.Rectangle);
            }
            if (design.ArrowPositive.ActiveImage != EnumImage.Standard)
            {
				design.ArrowPositive.ActiveImage = EnumImage.Standard;
				Invalidate(arrowPositive.Rectangle);
            }
            if (design.ThumbStart.ActiveImage != EnumImage.Standard)
            {
				design.ThumbStart.ActiveImage = EnumImage.Standard;
				design.ThumbMiddle.ActiveImage = EnumImage.Standard;
				design.ThumbIcon.ActiveImage = EnumImage.Standard;
				design.ThumbEnd.ActiveImage = EnumImage.Standard;
				Invalidate(thumb.Rectangle);
            }
        }
        /// <summary>
        /// Updates hover and pressed images for each arrow and the thumb, then drives a thumb drag.
        /// An arrow shows hover only while nothing else is held; a held arrow shows pressed when
        /// the pointer is over it and hover when it has moved off.
        /// </summary>
        private void ScrollBar_MouseMove(object sender, MouseEventArgs e)
        {
            if (!enabled)
            {
                return;
            }
            if (arrowNegative.Rectangle.Contains(e.Location))
            {
                if (arrowNegativeIsDown)
                {
                    if (design.ArrowNegative.ActiveImage != EnumImage.Hidden)
                    {
						design.ArrowNegative.ActiveImage = EnumImage.MouseDown;
                        Invalidate(arrowNegative.Rectangle);
                    }
                }
                else if (!arrowPositiveIsDown && !thumbIsDown && design.ArrowNegative.ActiveImage != EnumImage.MouseOver)
                {
					design.ArrowNegative.ActiveImage = EnumImage.MouseOver;
                    Invalidate(arrowNegative.Rectangle);
                }
            }
            else if (arrowNegativeIsDown)
            {
                if (design.ArrowNegative.ActiveImage != EnumImage.MouseOver)
                {
					design.ArrowNegative.ActiveImage = EnumImage.MouseOver;
                    Invalidate(arrowNegative.Rectangle);
                }
            }
            else if (design.ArrowNegative.ActiveImage != EnumImage.Standard)
            {
				design.ArrowNegative.ActiveImage = EnumImage.Standard;
                Invalidate(arrowNegative.Rectangle);
            }
            if (arrowPositive.Rectangle.Contains(e.Location))
            {
                if (arrowPositiveIsDown)
                {
                    if (design.ArrowPositive.ActiveImage != EnumImage.Hidden)
                    {
						design.ArrowPositive.ActiveImage = EnumImage.MouseDown;
                        Invalidate(arrowPositive.Rectangle);
                    }
                }
                else if (!arrowNegativeIsDown && !thumbIsDown && design.ArrowPositive.ActiveImage != EnumImage.MouseOver)
                {
					design.ArrowPositive.ActiveImage = EnumImage.MouseOver;
                    Invalidate(arrowPositive.Rectangle);
                }
            }
            else if (arrowPositiveIsDown)
            {
                if (design.ArrowPositive.ActiveImage != EnumImage.MouseOver)
                {
					design.ArrowPositive.ActiveImage = EnumImage.MouseOver;
                    Invalidate(arrowPositive.Rectangle);
                }
            }
            else if (design.ArrowPositive.ActiveImage != EnumImage.Standard)
            {
				design.ArrowPositive.ActiveImage = EnumImage.Standard;
                Invalidate(arrowPositive.Rectangle);
            }
            if (thumbIsDown)
            {
                // The new value is computed from the drag start, not from the last move, so the
                // thumb follows the pointer's total offset.
                int newValue = valueFromDrag(valueBeforeDrag, positionBeforeDrag, e.Location);
                if (newValue != Value)
                {
                    Value = newValue;
                    this.Refresh();
                }
            }
            else
            {
                if (thumb.Rectangle.Contains(e.Location))
                {
                    if (design.ThumbStart.ActiveImage != EnumImage.MouseOver)
                    {
						design.ThumbStart.ActiveImage = EnumImage.MouseOver;
						design.ThumbMiddle.ActiveImage = EnumImage.MouseOver;
						design.ThumbIcon.ActiveImage = EnumImage.MouseOver;
						design.ThumbEnd.ActiveImage = EnumImage.MouseOver;
						Invalidate(thumb.Rectangle);
                    }
                }
                else if (design.ThumbStart.ActiveImage != EnumImage.Standard)
                {
					design.ThumbStart.ActiveImage = EnumImage.Standard;
					design.ThumbMiddle.ActiveImage = EnumImage.Standard;
					design.ThumbIcon.ActiveImage = EnumImage.Standard;
					design.ThumbEnd.ActiveImage = EnumImage.Standard;
					Invalidate(thumb.Rectangle);
                }
            }
        }
        /// <summary>
        /// Stops auto-repeat first, then clears every pressed flag and sets each part to hover or
        /// standard depending on whether the pointer is over it on release.
        /// </summary>
        private void ScrollBar_MouseUp(object sender, MouseEventArgs e)
        {
            if (!enabled)
            {
                return;
            }
            stopAutoScroll();
			if (arrowNegative.Rectangle.Contains(e.Location))
            {
                if (design.ArrowNegative.ActiveImage != EnumImage.MouseOver)
                {
					design.ArrowNegative.ActiveImage = EnumImage.MouseOver;
                    Invalidate(arrowNegative.Rectangle);
                }
				arrowNegativeIsDown = false;
			}
            else
            {
                if (design.ArrowNegative.ActiveImage != EnumImage.Standard)
                {
					design.ArrowNegative.ActiveImage = EnumImage.Standard;
                    Invalidate(arrowNegative.Rectangle);
                }
				arrowNegativeIsDown = false;
			}
			if (arrowPositive.Rectangle.Contains(e.Location))
            {
                if (design.ArrowPositive.ActiveImage != EnumImage.MouseOver)
                {
					design.ArrowPositive.ActiveImage = EnumImage.MouseOver;
                    Invalidate(arrowPositive.Rectangle);
                }
				arrowPositiveIsDown = false;
			}
            else
            {
                if (design.ArrowPositive.ActiveImage != EnumImage.Standard)
                {
					design.ArrowPositive.ActiveImage = EnumImage.Standard;
                    Invalidate(arrowPositive.Rectangle);
                }
                arrowPositiveIsDown = false;
            }
			if (thumb.Rectangle.Contains(e.Location))
            {
                if (design.ThumbStart.ActiveImage != EnumImage.MouseOver)
                {
					design.ThumbStart.ActiveImage = EnumImage.MouseOver;
					design.ThumbMiddle.ActiveImage = EnumImage.MouseOver;
					design.ThumbIcon.ActiveImage = EnumImage.MouseOver;
					design.ThumbEnd.ActiveImage = EnumImage.MouseOver;
					Invalidate(thumb.Rectangle);
				}
				thumbIsDown = false;
			}
            else
            {
                if (design.ThumbStart.ActiveImage != EnumImage.Standard)
                {
					design.ThumbStart.ActiveImage = EnumImage.Standard;
					design.ThumbMiddle.ActiveImage = EnumImage.Standard;
					design.ThumbIcon.ActiveImage = EnumImage.Standard;
					design.ThumbEnd.ActiveImage = EnumImage.Standard;
					Invalidate(thumb.Rectangle);
                }
				thumbIsDown = false;
            }
        }
        /// <summary>
        /// Only a vertical bar reacts; a horizontal one ignores the wheel. A positive delta (wheel
        /// away from the user) lowers the value.
        /// </summary>
        internal void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (!enabled)
            {
                return;
            }
            if (scrollOrientation == ScrollOrientation.VerticalScroll)
            {
                try
                {


                    // A setting of -1 means one page per notch, so LargeChange is used. Otherwise
                    // lines per notch times smallChange: with smallChange 1, 3 lines and a delta
                    // of 120 against a notch delta of 120, the value drops by 3.
                    if (SystemInformation.MouseWheelScrollLines == -1)
                    {
                        Value -= (LargeChange * e.Delta/SystemInformation.MouseWheelScrollDelta);
                    }
                    else
                    {
                        Value -= (smallChange * SystemInformation.MouseWheelScrollLines * e.Delta / SystemInformation.MouseWheelScrollDelta);
                    }
                }
                catch
                {
                    // Fallback when the wheel arithmetic throws: a single small step toward the
                    // start.
                    Value -= smallChange;
                }
            }
        }
        #endregion mouse events

        #region auto scroll events and methods
        /// <summary>
        /// The first tick comes after the longer delay; switching to the short interval here makes
        /// later ticks repeat faster. The stored step is replayed without rechecking the pointer,
        /// so paging goes on until MouseUp stops the timer or Value clamps at a bound. Exceptions
        /// are reported instead of escaping the timer.
        /// </summary>
        private void autoScrollTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                autoScrollTimer.Interval = autoScrollInterval;
                this.Scroll(autoScrollDirection, autoScrollChange);
            }
            catch (Exception exc)
            {
                ErrorCatcher.FeedBackException(exc);
            }
        }
        /// <summary>
        /// Restarting with the long first interval gives a pause between the immediate step taken
        /// on MouseDown and the first repeat.
        /// </summary>
        private void startAutoScroll(ScrollDirection direction, ScrollChange change)
        {
			autoScrollDirection = direction;
			autoScrollChange = change;
            autoScrollTimer.Interval = autoScrollFirstInterval;
            autoScrollTimer.Start();
        }

        private void stopAutoScroll()
        {
			autoScrollTimer.Stop();
        }
        #endregion auto scroll events and methods

        #region general methods
        /// <summary>
        /// Adds or subtracts one small or large step from the stored value; bounds are enforced by
        /// the Value setter.
        /// </summary>
        private void Scroll(ScrollDirection direction, ScrollChange change)
        {
            if (direction == ScrollDirection.Negative)
            {
                if (change == ScrollChange.SmallChange)
                {
                    Value = value - smallChange;
                }
                else
                {
                    Value = value - largeChange;
                }
            }
            else
            {
                if (change == ScrollChange.SmallChange)
                {
                    Value = value + smallChange;
                }
                else
                {
                    Value = value + largeChange;
                }
            }
        }
        /// <summary>
        /// Maps a drag from MouseStart to MouseEnd onto a new value, starting from valueBeforeDrag.
        /// </summary>
        protected abstract int valueFromDrag(int valueBeforeDrag, Point MouseStart, Point MouseEnd);
        #endregion general methods

        #region drawing
        /// <summary>
        /// Draws into the buffer, creating it at the current size if needed; a zero-sized control
        /// is skipped. The shaft background is stretched over shaftStart. A disabled bar uses the
        /// disabled images and draws no thumb. The thumb middle is drawn first, then the caps and
        /// icon on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
			if (buffer == null)
            {
                if (Width <= 0 || Height <= 0)
                {
                    return;
                }
				buffer = new Bitmap(Width, Height);
            }
			Graphics g = Graphics.FromImage(buffer);
			g.Clear(design.BackgroundColor);
            if (!enabled)
            {
				g.DrawImage(design.BackgroundImage.Disabled, shaftStart.Rectangle, 0, 0, design.BackgroundImage.Image.Width, design.BackgroundImage.Image.Height, GraphicsUnit.Pixel, design.Attributes);
				g.DrawImage(design.ArrowNegative.Disabled, arrowNegative.Rectangle);
				g.DrawImage(design.ArrowPositive.Disabled, arrowPositive.Rectangle);
            }
            else
            {
				g.DrawImage(design.BackgroundImage.Image, shaftStart.Rectangle, 0, 0, design.BackgroundImage.Image.Width, design.BackgroundImage.Image.Height, GraphicsUnit.Pixel, design.Attributes);
				g.DrawImage(design.ArrowNegative.Image, arrowNegative.Rectangle);
				g.DrawImage(design.ArrowPositive.Image, arrowPositive.Rectangle);
                if (showThumb)
                {
					g.DrawImage(design.ThumbMiddle.Image, thumbMiddle.Rectangle, 0, 0, design.ThumbMiddle.Image.Width, design.ThumbMiddle.Image.Height, GraphicsUnit.Pixel, design.Attributes);
					g.DrawImage(design.ThumbStart.Image, thumbStart.Rectangle, 0, 0, design.ThumbStart.Image.Width, design.ThumbStart.Image.Height, GraphicsUnit.Pixel);
                    if (showIcon)
                    {
	                    g.DrawImage(design.ThumbIcon.Image, thumbIcon.Rectangle, 0, 0, design.ThumbIcon.Image.Width, design.ThumbIcon.Image.Height, GraphicsUnit.Pixel);
                    }
					g.DrawImage(design.ThumbEnd.Image, thumbEnd.Rectangle, 0, 0, design.ThumbEnd.Image.Width, design.ThumbEnd.Image.Height, GraphicsUnit.Pixel);
                }
            }
			g.Dispose();
			e.Graphics.DrawImageUnscaled(buffer, 0, 0);
		}

        /// <summary>
        /// Not calling the base method skips the default background erase; the last buffer contents
        /// are drawn instead, or nothing before the first paint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
			if (buffer != null)
            {
				e.Graphics.DrawImageUnscaled(buffer, 0, 0);
            }
        }
        #endregion drawing
    }
	/// <summary>
	/// Vertical scroll bar
	/// </summary>
    internal class VerticalScrollBar : ScrollBar
    {
        /// <summary>
        /// Sets the orientation and the vertical design before anything else, since base handlers
        /// read both, and fixes the width to the design's thickness.
        /// </summary>
        internal VerticalScrollBar()
        {
            scrollOrientation = ScrollOrientation.VerticalScroll;
			design = new VerticalScrollBarDesign();
			base.Width = design.Length;

            scrollHere.Text = "Scroll Here";
            scrollStart.Text = "Top";
            scrollEnd.Text = "Bottom";
            scrollPageNegative.Text = "Page Up";
            scrollPagePositive.Text = "Page Down";
            scrollSmallNegative.Text = "Scroll Up";
            scrollSmallPositive.Text = "Scroll Down";

        }

		/// <summary>
		/// Hides Control.Width with a setter that ignores assignments, so the thickness comes only
		/// from the design; code that sets Width through a base-type reference still reaches
		/// Control.Width.
		/// </summary>
		public new int Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				//never set the width, as it is based upon its design.
			}
		}

        /// <summary>
        /// Recomputes the layout for the new height. The top arrow sits 1 pixel from the top and
        /// the bottom arrow 1 pixel from the bottom, but never above the top arrow's bottom edge.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            // Passes the current value back through the setter, which only acts if the stored
            // value lies outside the allowed range.
            this.Value = value;
            shaftStart.X = 0;
            shaftStart.Y = 0;
            shaftStart.Width = Width;
            shaftStart.Height = Height;
            shaftEnd.X = 0;
            shaftEnd.Y = shaftStart.Y;
            shaftEnd.Width = Width;
			shaftEnd.Height = 0;
			arrowNegative.X = 1;
			arrowNegative.Y = 1;
			arrowNegative.Width = design.ArrowNegative.Image.Width;
			arrowNegative.Height = design.ArrowNegative.Image.Height;
			arrowPositive.X = 1;
			arrowPositive.Width = design.ArrowPositive.Image.Width;
			arrowPositive.Height = design.ArrowPositive.Image.Height;
			arrowPositive.Y = Height - arrowPositive.Height - 1;
			arrowPositive.Y = Math.Max(arrowPositive.Y, arrowNegative.Y + arrowNegative.Height);
			// The thumb is shown only when the height exceeds both arrows, both thumb caps and 5
			// pixels. With 17-pixel arrows and 4-pixel caps the control needs more than 47 pixels.
			showThumb = (Height > 5 + arrowPositive.Height + arrowNegative.Height + design.ThumbStart.Image.Height + design.ThumbEnd.Image.Height);
            if (showThumb)
            {
                CalculateThumbData();
            }
            // Disposing the buffer makes OnPaint create a new one at the new size.
            if(buffer != null)
            {
				buffer.Dispose();
				buffer = null;
				this.Invalidate();
            }
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// While enabled, places the thumb below the top arrow plus ThumbPosition, 1 pixel in from
        /// each side, then lays the start cap at its top, the end cap at its bottom, the middle
        /// between them, and centres the icon, rounding its offset down.
        /// </summary>
        protected override void CalculateThumbData()
        {
            if (enabled)
            {
				thumb.X = 1;
                thumb.Y = arrowNegative.Y + arrowNegative.Height + ThumbPosition();
                thumb.Width = design.Length - 2;
                thumb.Height = ThumbLength();

                thumbStart.X = thumb.X;
                thumbStart.Y = thumb.Y;
                thumbStart.Width = thumb.Width;
				thumbStart.Height = design.ThumbStart.Image.Height;

                thumbEnd.X = thumb.X;
                thumbEnd.Width = thumb.Width;
				thumbEnd.Height = design.ThumbEnd.Image.Height;
				thumbEnd.Y = thumb.Y + thumb.Height - thumbEnd.Height;

                thumbMiddle.X = thumb.X;
                thumbMiddle.Y = thumb.Y + thumbStart.Height;
                thumbMiddle.Width = thumb.Width;
                thumbMiddle.Height = thumbEnd.Y - thumbMiddle.Y;

                thumbIcon.X = thumb.X;
                thumbIcon.Width = thumb.Width;
                thumbIcon.Height = design.ThumbIcon.Image.Height;
                thumbIcon.Y = thumb.Y + (int)Math.Floor((double)(thumb.Height - thumbIcon.Height) / 2);

            }
            // Evaluated even when disabled, from the rectangles of the last enabled layout. The
            // icon is kept only if at least 4 pixels remain: a 40-pixel thumb with 4-pixel caps
            // and an 8-pixel icon leaves 24, so it is shown.
            showIcon = (thumb.Height - thumbStart.Height - thumbEnd.Height - thumbIcon.Height >= 4);
			this.Invalidate();
        }

        /// <summary>
        /// Height between the two arrows, minus one pixel of margin at each end. A 200-pixel bar
        /// with 17-pixel arrows gives 164.
        /// </summary>
        private int LengthOfThumbArea()
        {
            return Height - design.ArrowPositive.Image.Height - design.ArrowNegative.Image.Height - 2;
        }

        /// <summary>
        /// Pixel offset of the thumb below the top arrow: the value's fraction of the range,
        /// clamped to 0..1, times the free travel. With minimum 0, maximum 100, largeChange 10,
        /// value 45, area 164 and thumb 16: 45 / 90 = 0.5, times 148, gives 74. An empty range
        /// returns 0.
        /// </summary>
        private int ThumbPosition()
        {
			if (maximum - largeChange - minimum == 0)
            {
                return 0;
            }
            return (int)Math.Floor(Math.Min(Math.Max((double)(value - minimum) / (maximum - largeChange - minimum), 0.0), 1.0) * (LengthOfThumbArea() - ThumbLength()));
        }

        /// <summary>
        /// Thumb height proportional to the page's share of the range: area 164 with largeChange 12
        /// of range 100 gives floor(19.68) = 19, made even as 18, then held between the two cap
        /// heights and the full area. A page covering the whole range fills the area.
        /// </summary>
        private int ThumbLength()
        {
			if (largeChange >= maximum - minimum)
            {
                return LengthOfThumbArea();
            }
			if (maximum - minimum == 0)
            {
				return design.ThumbStart.Image.Height + design.ThumbEnd.Image.Height;
            }
            int length = (int)Math.Floor(((double)LengthOfThumbArea() * largeChange) / (maximum - minimum));
            if (length % 2 != 0)
            {
                length--;
            }
			length = Math.Max(length, design.ThumbStart.Image.Height + design.ThumbEnd.Image.Height);
            length = Math.Min(length, LengthOfThumbArea());
            return length;
        }
        /// <summary>
        /// A sideways pointer offset over 125 pixels returns the value from the drag start,
        /// snapping the thumb back. Otherwise the vertical offset over the free travel is scaled by
        /// the value range: 37 pixels over 148 with range 90 adds 22.5, and 45 + 22.5 rounds to
        /// even as 68.
        /// </summary>
        protected override int valueFromDrag(int valueBeforeDrag, Point MouseStart, Point MouseEnd)
        {
            if (Math.Abs(MouseEnd.X - MouseStart.X) > 125)
            {
                return valueBeforeDrag;
            }
            try
            {
                double difference = MouseEnd.Y - MouseStart.Y;
                //this is a way to map difference in mouse position to a value.
                //it is not mathematically perfect, but the only better mapping is one that depends on
                // the distance between the MouseEnd and MouseStart, something which makes it *very* hard
                // to really drag a significant amount.
                difference = difference / (LengthOfThumbArea() - ThumbLength());
                // Free travel and value range both exclude the page size, so the thumb's top edge
                // maps linearly onto minimum to maximum - largeChange.
                difference *= (maximum - largeChange - minimum);
                return (int)Math.Round(valueBeforeDrag + difference);
            }
            catch
            {
                // Any exception during the mapping leaves the value where the drag started.
                return valueBeforeDrag;
            }
        }
    }

}
