/*
 * Implements a collapsible WinForms group panel that hosts one inner panel beneath a header. The
 * header shows a named tab at the top left and, when minimizable, a minimize or maximize icon at
 * the top right. Maximized switches between a stored full height and a header-only height and
 * hides the inner panel while collapsed. Mouse handlers change the icon's images and toggle the
 * state either on a left-button release over the icon or on a double-click. Size changes of the
 * inner panel resize the container around it. OnSizeChanged moves the icon and, while expanded,
 * records the height to restore later.
 */
using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;
using DesignLibraries = Jallalin.ZalnoZa.Design.DesignLibraries;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    class GroupContainer : Panel
    {
        #region Variables
        private string name;
        /// <summary>
        /// Measured size of name plus 3 px of width; it sets how far the middle tab image
        /// stretches.
        /// </summary>
        private Size nameSize;
        /// <summary>
        /// Source of every frame image, font, brush and border pen used for layout and painting.
        /// </summary>
        DesignLibraries.TabDesign design;
        /// <summary>
        /// StateImages obtained with Clone for this container; ActiveImage is set on these fields.
        /// </summary>
        private StateImages tabLeft;
        private StateImages tabMiddle;
        private StateImages tabRight;

        /// <summary>
        /// When false, no icon is drawn and the mouse handlers do not toggle the state.
        /// </summary>
        private bool minimizable = true;
        private bool maximized = true;
        private StateImages minimize;
        private StateImages maximize;
        /// <summary>
        /// Area in client coordinates used both to draw the icon and to hit-test it; it lies 4 px
        /// from the top and 6 px from the right edge.
        /// </summary>
        private Rectangle mmIconRectangle;

        /// <summary>
        /// Height restored on expanding. OnSizeChanged updates it only while expanded, so the
        /// collapsed height never overwrites it.
        /// </summary>
        private int maximizedHeight = 100;

        private Panel innerPanel;
        #endregion

        #region Constructors
        internal GroupContainer()
            : base()
        {
            design = DesignLibrary.TabDesign;

            // Get Maximize Minimize Rectangle
            SetMaximizedRectangle();

            DoubleBuffered = true;
            base.MinimumSize = new Size(30, design.Images.GroupContainerTopLeft.Height + design.Images.GroupContainerBottomMinimizedLeft.Height);

            // Set up tab images
            tabLeft = design.Images.TabLeft.Clone();
            tabMiddle = design.Images.TabMiddle.Clone();
            tabRight = design.Images.TabRight.Clone();

            // Tab pieces are always drawn with their Selected image.
            tabLeft.ActiveImage = EnumImage.Selected;
            tabMiddle.ActiveImage = EnumImage.Selected;
            tabRight.ActiveImage = EnumImage.Selected;

            // Get Maximize Minimize images
            maximize = design.Images.Maximize.Clone();
            minimize = design.Images.Minimize.Clone();

            // The InnerPanel setter clears Controls and lays out the new panel before these lines
            // use it.
            InnerPanel = new Panel();
            innerPanel.BackColor = DesignLibraries.GeneralDesign.Instance.PanelBackColor;         
            InnerPanel.SizeChanged += innerPanel_SizeChanged;
            MouseMove += GroupContainer_MouseMove;
            MouseEnter += GroupContainer_MouseEnter;
            MouseLeave += GroupContainer_MouseLeave;
            MouseDown += GroupContainer_MouseDown;
            MouseUp += GroupContainer_MouseUp;
        }

        internal GroupContainer(Panel panel)
            : this()
        {
            // The setter removes the default panel from Controls and puts this one in its place.
            InnerPanel = panel;
            // Needed in order to inform control of size change in group
            innerPanel.SizeChanged += innerPanel_SizeChanged;
        }
        #endregion

        #region Properties
        public bool Minimizable
        {
            get { return minimizable; }
            set
            {
                // Turning this off while collapsed forces an expand, since no icon would otherwise
                // be drawn to reopen the group.
                minimizable = value;

                // If this not minimizable, and maximized = false, set maximized to true
                if (value == false && maximized == false)
                    Maximized = true;
            }
        }
        internal bool Maximized
        {
            get { return maximized; }
            private set
            {
                if (maximized != value)
                {
                    // The flag is set before Height changes, so OnSizeChanged sees the new state
                    // and does not store the collapsed height as maximizedHeight.
                    maximized = value;
                    if (value)
                    {
                        Height = maximizedHeight;
                    }
                    else
                    {
                        // The collapsed height is the header plus the minimized bottom strip, the
                        // same value MinimumSize reports.
                        Height = design.Images.GroupContainerTopLeft.Height + design.Images.GroupContainerBottomMinimizedLeft.Height;
                    }
                    innerPanel.Visible = value;
                }
            }
        }
        /// <summary>
        /// Hides Control.Name with new, so this setter runs only when the object is used as a
        /// GroupContainer. Only the header strip is invalidated, because only the tab shows the
        /// name.
        /// </summary>
        public new string Name
        {
            set
            {
                name = value;
                MeasureText();
                Invalidate(new Rectangle(0, 0, Width, design.Images.GroupContainerTopLeft.Height));
            }
            get { return name; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Fits the container around the inner panel's height plus the top and maximized-bottom
        /// frame. For example, a top of 20, a bottom of 5 and an inner height of 100 give 125.
        /// Comparing first skips the resize when the inner panel already fills the space.
        /// </summary>
        private void innerPanel_SizeChanged(object sender, EventArgs e)
        {
            if (innerPanel.Size.Height != (Height - design.Images.GroupContainerBottomMaximizedLeft.Height - design.Images.GroupContainerTopLeft.Height))
            {
                // A group that is not minimizable is also capped at that height.
                if (minimizable == false)
                    MaximumSize = new Size(Width, innerPanel.Size.Height + design.Images.GroupContainerBottomMaximizedLeft.Height + design.Images.GroupContainerTopLeft.Height);
                Size = new Size(Width, innerPanel.Size.Height + design.Images.GroupContainerBottomMaximizedLeft.Height + design.Images.GroupContainerTopLeft.Height);

            }
        }
        /// <summary>
        /// Toggles on a left-button release over the icon. The incoming icon is given its MouseOver
        /// image because the pointer is still on it.
        /// </summary>
        private void GroupContainer_MouseUp(object sender, MouseEventArgs e)
        {
            if (minimizable == true && mmIconRectangle.Contains(e.Location) && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (maximized == true)
                {
                    minimize.ActiveImage = EnumImage.Standard;
                    maximize.ActiveImage = EnumImage.MouseOver;
                    Invalidate(mmIconRectangle);
                    Maximized = false;
                }
                else
                {
                    maximize.ActiveImage = EnumImage.Standard;
                    minimize.ActiveImage = EnumImage.MouseOver;
                    Invalidate(mmIconRectangle);
                    Maximized = true;
                }

            }
        }
        private void GroupContainer_MouseDown(object sender, MouseEventArgs e)
        {
            if (minimizable == true && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // A double-click outside the icon toggles the state. While expanded it must fall
                // in the header strip (e.Y above the top image's height); while collapsed it can
                // be anywhere. A press on the icon only shows the pressed image, and the toggle
                // waits for MouseUp.
                if ((e.Clicks == 2) && (!(mmIconRectangle.Contains(e.Location))) && ((maximized == false) || (maximized == true && (e.Y < design.Images.GroupContainerTopLeft.Height))))
                {
                    Maximized = !maximized;
                }
                else if (mmIconRectangle.Contains(e.Location))
                {
                    if (maximized == true)
                    {
                        minimize.ActiveImage = EnumImage.MouseDown;
                        Invalidate(mmIconRectangle);
                    }
                    else
                    {
                        maximize.ActiveImage = EnumImage.MouseDown;
                        Invalidate(mmIconRectangle);
                    }
                }
            }
        }
        /// <summary>
        /// Returns both icons to Standard, invalidating only when an image actually changes.
        /// </summary>
        private void GroupContainer_MouseLeave(object sender, EventArgs e)
        {
            if (minimize.ActiveImage != EnumImage.Standard)
            {
                minimize.ActiveImage = EnumImage.Standard;
                Invalidate(mmIconRectangle);
            }
            if (maximize.ActiveImage != EnumImage.Standard)
            {
                maximize.ActiveImage = EnumImage.Standard;
                Invalidate(mmIconRectangle);
            }
        }
        private void GroupContainer_MouseEnter(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Only the icon visible in the current state is updated. With the left button held, the
        /// pressed image is shown only if the icon is not already Standard. Dragging onto the icon
        /// from outside, where it was reset to Standard, therefore does not make it look pressed.
        /// </summary>
        private void GroupContainer_MouseMove(object sender, MouseEventArgs e)
        {
            if (Minimizable == true)
            {
                if (mmIconRectangle.Contains(e.Location))
                {
                    if (maximized == true)
                    {
                        if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                        {
                            if (minimize.ActiveImage != EnumImage.Standard)
                            {
                                minimize.ActiveImage = EnumImage.MouseDown;
                                Invalidate(mmIconRectangle);
                            }
                        }
                        else if (minimize.ActiveImage != EnumImage.MouseOver)
                        {
                            minimize.ActiveImage = EnumImage.MouseOver;
                            Invalidate(mmIconRectangle);
                        }
                    }
                    else
                    {
                        if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                        {
                            if (maximize.ActiveImage != EnumImage.Standard)
                            {
                                maximize.ActiveImage = EnumImage.MouseDown;
                                Invalidate(mmIconRectangle);
                            }
                        }
                        else if (maximize.ActiveImage != EnumImage.MouseOver)
                        {
                            maximize.ActiveImage = EnumImage.MouseOver;
                            Invalidate(mmIconRectangle);
                        }
                    }
                }
                else if (!mmIconRectangle.Contains(e.Location))
                {
                    if (maximized == true && minimize.ActiveImage != EnumImage.Standard)
                    {
                        minimize.ActiveImage = EnumImage.Standard;
                        Invalidate(mmIconRectangle);
                    }
                    else if (maximized == false && maximize.ActiveImage != EnumImage.Standard)
                    {
                        maximize.ActiveImage = EnumImage.Standard;
                        Invalidate(mmIconRectangle);
                    }
                }
            }
        }
        #endregion

        #region Inner panel methods
        internal Panel InnerPanel
        {
            get { return innerPanel; }
            // Replaces every child control with the given panel. The panel sits 1 px in from the
            // left, below the header, and is sized to the space between the header and the
            // maximized bottom. Anchoring on all four sides makes it follow container resizes.
            // Layout is suspended so that location, size and anchor apply together.
            set
            {
                Controls.Clear();
                if (value != null)
                {
                    innerPanel = value;
                    if (value != null)
                    {
                        SuspendLayout();
                        setPanelLocation();
                        setPanelSize();
                        innerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                        Controls.Add(innerPanel);
                        ResumeLayout();
                    }
                }
            }
        }
        #endregion

        #region Graphics
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Clears to the tool panel's back colour before the frame is drawn over it.
            g.Clear(ToolPanel.Instance.BackColor);

            ImageAttributes attributes = new ImageAttributes();
            attributes.SetWrapMode(WrapMode.Tile);

            // Draw top
            g.DrawImage(design.Images.GroupContainerTopLeft, 0, 0, design.Images.GroupContainerTopLeft.Width, design.Images.GroupContainerTopLeft.Height);
            // The three points are the upper-left, upper-right and lower-left corners of the
            // destination, so the middle piece is stretched between the two corner images for the
            // full width.
            g.DrawImage(design.Images.GroupContainerTopMiddle, new Point[] {
                new Point(design.Images.GroupContainerTopLeft.Width, 0),
                new Point(Width - design.Images.GroupContainerTopRight.Width, 0),
                new Point(design.Images.GroupContainerTopLeft.Width , design.Images.GroupContainerTopLeft.Height)
            }, new Rectangle(0, 0, design.Images.GroupContainerTopMiddle.Width, design.Images.GroupContainerTopMiddle.Height), GraphicsUnit.Pixel, attributes);
            g.DrawImage(design.Images.GroupContainerTopRight, Width - design.Images.GroupContainerTopRight.Width, 0, design.Images.GroupContainerTopRight.Width, design.Images.GroupContainerTopRight.Height);

            // Draw bottom
            if (maximized == true)
            {
                // Draw left and right side of container
                g.DrawLine(design.GroupContainerBorder, new Point(0, design.Images.GroupContainerTopLeft.Height), new Point(0, Height - design.Images.GroupContainerBottomMaximizedLeft.Height));
                g.DrawLine(design.GroupContainerBorder, new Point(Width - 1, design.Images.GroupContainerTopLeft.Height), new Point(Width - 1, Height - design.Images.GroupContainerBottomMaximizedLeft.Height));

                g.DrawImage(design.Images.GroupContainerBottomMaximizedLeft, 0, Height - design.Images.GroupContainerBottomMaximizedLeft.Height, design.Images.GroupContainerBottomMaximizedLeft.Width, design.Images.GroupContainerBottomMaximizedLeft.Height);
                g.DrawImage(design.Images.GroupContainerBottomMaximizedMiddle, new Point[] {
                    new Point(design.Images.GroupContainerBottomMaximizedLeft.Width, Height - design.Images.GroupContainerBottomMaximizedLeft.Height),
                    new Point(Width - design.Images.GroupContainerBottomMaximizedRight.Width,  Height - design.Images.GroupContainerBottomMaximizedLeft.Height),
                    new Point(design.Images.GroupContainerBottomMaximizedLeft.Width , Height)
                }, new Rectangle(0, 0, design.Images.GroupContainerBottomMaximizedMiddle.Width, design.Images.GroupContainerBottomMaximizedMiddle.Height), GraphicsUnit.Pixel, attributes);
                g.DrawImage(design.Images.GroupContainerBottomMaximizedRight, Width - design.Images.GroupContainerBottomMaximizedRight.Width, Height - design.Images.GroupContainerBottomMaximizedLeft.Height, design.Images.GroupContainerBottomMaximizedRight.Width, design.Images.GroupContainerBottomMaximizedRight.Height);

                if (minimizable == true)
                {
                    g.DrawImage(minimize.Image, mmIconRectangle);
                }
            }
            else
            {
                // Collapsed frame: the minimized bottom strip is drawn directly under the header,
                // and the maximize icon replaces the minimize icon.
                g.DrawImage(design.Images.GroupContainerBottomMinimizedLeft, 0, design.Images.GroupContainerTopLeft.Height, design.Images.GroupContainerBottomMinimizedLeft.Width, design.Images.GroupContainerBottomMinimizedLeft.Height);
                g.DrawImage(design.Images.GroupContainerBottomMinimizedMiddle, new Point[] {
                    new Point(design.Images.GroupContainerBottomMinimizedLeft.Width, design.Images.GroupContainerTopLeft.Height),
                    new Point(Width - design.Images.GroupContainerBottomMinimizedRight.Width, design.Images.GroupContainerTopLeft.Height ),
                    new Point(design.Images.GroupContainerBottomMinimizedLeft.Width ,  design.Images.GroupContainerTopLeft.Height + design.Images.GroupContainerBottomMinimizedLeft.Height)
                }, new Rectangle(0, 0, design.Images.GroupContainerBottomMinimizedMiddle.Width, design.Images.GroupContainerBottomMinimizedMiddle.Height), GraphicsUnit.Pixel, attributes);
                g.DrawImage(design.Images.GroupContainerBottomMinimizedRight, Width - design.Images.GroupContainerBottomMinimizedRight.Width, design.Images.GroupContainerTopLeft.Height, design.Images.GroupContainerBottomMinimizedRight.Width, design.Images.GroupContainerBottomMinimizedRight.Height);

                if (minimizable == true)
                {
                    g.DrawImage(maximize.Image, mmIconRectangle);
                }
            }

            // Draw name on tabPage
            if (name != null)
            {
                // The tab starts at (11, 3). Its middle piece is stretched to nameSize.Width, the
                // right cap follows it, and the text is drawn at the left cap's right edge, 5 px
                // down.
                g.DrawImage(tabLeft.Image, 11, 3, tabLeft.Image.Width, tabLeft.Image.Height);
                g.DrawImage(tabMiddle.Image, new Point[] {
                    new Point(11+tabLeft.Image.Width, 3),
                    new Point(11+tabLeft.Image.Width+nameSize.Width, 3),
                    new Point(11+tabLeft.Image.Width , 3+tabLeft.Image.Height)
                    }, new Rectangle(0, 0, tabMiddle.Image.Width, tabMiddle.Image.Height), GraphicsUnit.Pixel, attributes);
                g.DrawImage(tabRight.Image, 11 + tabLeft.Image.Width + nameSize.Width, 3, tabRight.Image.Width, tabRight.Image.Height);

                g.DrawString(name, design.Font, design.ActiveBrush, tabLeft.Image.Width + 11, 5);
            }
        }

        /// <summary>
        /// Always reports 70 px wide by header plus minimized bottom high, and assignments are
        /// discarded, so outside code cannot change the minimum.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                return new Size(70, design.Images.GroupContainerTopLeft.Height + design.Images.GroupContainerBottomMinimizedLeft.Height);
            }
            set
            {
                // do nothing
            }
        }

        private void setPanelLocation()
        {
            if (innerPanel == null)
                return;

            // x = 1 keeps the left border line visible.
            innerPanel.Location = new Point(1, design.Images.GroupContainerTopLeft.Height);
        }
        private void setPanelSize()
        {
            if (innerPanel == null)
                return;

            // Width − 2 leaves both border lines uncovered. For example, Width 200, Height 125, a
            // top of 20 and a bottom of 5 give 198 × 100.
            innerPanel.Size = new Size(Width - 2, Height - design.Images.GroupContainerBottomMaximizedLeft.Height - design.Images.GroupContainerTopLeft.Height);
        }
        private void SetMaximizedRectangle()
        {
            // For example, Width 200 and a 16 px icon give x = 200 − 16 − 6 = 178.
            mmIconRectangle = new Rectangle(this.Width - design.Images.Maximize.Width - 6, 4, design.Images.Maximize.Width, design.Images.Maximize.Height);
        }
        private void MeasureText()
        {
            Graphics g = Graphics.FromImage(new Bitmap(1, 1));
            nameSize = new Size((int)g.MeasureString(name, design.Font).Width + 3, (int)g.MeasureString(name, design.Font).Height);
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            if (minimizable == true)
                SetMaximizedRectangle();

            // Set maximized height
            if (maximized == true)
            {
                // Stores the height while expanded so that a later expand returns to the last
                // expanded size.
                maximizedHeight = Height;
            }
            // The whole control is invalidated because the stretched middle pieces and the icon
            // position depend on Width.
            Invalidate();

            base.OnSizeChanged(e);
        }
    }
}
