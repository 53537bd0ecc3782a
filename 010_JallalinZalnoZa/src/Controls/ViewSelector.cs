/*
 * Toolbar with two view buttons, "Table" and "Chart", that switch the main tab panel between its
 * table and chart views. The constructor builds both buttons, places them side by side, marks
 * Chart as the focused button, adds them to the inherited buttons list and calls
 * CalculateVisibleButtons. A click sets Focus on the clicked button and clears it on the other,
 * and each change of Focus invalidates that button's bounds. The handler then sets
 * TabPanel.MainInstance.View. Painting draws the background images and the buttons into an
 * off-screen buffer, redrawing only buttons that overlap the clip rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using CubeBrowser;
using Jallalin.ZalnoZa.Controls.ToolStrip;
using REDecline;
using Jallalin.ZalnoZa.Controls.TabElements;

namespace Jallalin.ZalnoZa.Controls
{
    class ViewSelector : ViewToolStrip
    {
        private ViewToolStripButton selectTable;
        private ViewToolStripButton selectChart;

        public event ViewSelectionChangedHandler ViewSelectionChanged;

        public ViewSelector()
        {
            this.MinimumSize = new Size(10, 10);
            this.Width = 78 + this.design.ButtonPadding + 8;
            this.Height = 58;

            selectTable = new ViewToolStripViewSelector("Table", false, design.Icons.Table);
            selectChart = new ViewToolStripViewSelector("Chart", false, design.Icons.Chart);

            selectTable.Left = 4;
            selectTable.ViewToolStripButtonInvalidate += new ViewToolStripButtonInvalidateHandler(ViewToolStripButtonInvalidate);
            selectTable.ViewToolStripButtonButtonClicked += new ViewToolStripButtonClickedHandler(selectTable_ViewToolStripButtonClicked);

            // Chart starts to the right of Table; OnPaint recomputes both Left values, starting
            // from ButtonPadding rather than 4.
            selectChart.Left = selectTable.Left + selectTable.Width + this.design.ButtonPadding;
            selectChart.ViewToolStripButtonInvalidate += new ViewToolStripButtonInvalidateHandler(ViewToolStripButtonInvalidate);
            selectChart.ViewToolStripButtonButtonClicked += new ViewToolStripButtonClickedHandler(selectChart_ViewToolStripButtonClicked);

            this.FocusedButton = selectChart;

            this.buttons.Add(selectTable);
            this.buttons.Add(selectChart);
            // Subscribing its own handler means the event always has at least one listener.
            ViewSelectionChanged += new ViewSelectionChangedHandler(ViewSelector_ViewSelectionChanged);

            this.CalculateVisibleButtons();
        }

        private void selectTable_ViewToolStripButtonClicked(ViewToolStripButton button)
        {
            // Focus setters only invalidate when the value changes, so clicking the button that is
            // already selected repaints nothing but still assigns View again.
            this.selectTable.Focus = true;
            this.selectChart.Focus = false;

            TabPanel.MainInstance.View = ViewType.Table;
        }

        private void selectChart_ViewToolStripButtonClicked(ViewToolStripButton button)
        {
            this.selectChart.Focus = true;
            this.selectTable.Focus = false;

            TabPanel.MainInstance.View = ViewType.Chart;
        }

        private void ViewToolStripButtonInvalidate(ViewToolStripButton button)
        {
            // Limits the repaint to the button that changed, so OnPaint's clip rectangle covers
            // only that button.
            this.Invalidate(button.Bounds);
        }

        private void ViewSelector_ViewSelectionChanged(ViewType wt)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = Graphics.FromImage(this.buffer);
            g.FillRectangle(Design.DesignLibrary.TabDesign.ActiveBackgroundBrush, e.ClipRectangle.X, e.ClipRectangle.Y, e.ClipRectangle.Width, e.ClipRectangle.Height);

            ImageAttributes imageAttributes = new ImageAttributes();
            imageAttributes.SetWrapMode(WrapMode.Tile);
            // Upper-left, upper-right and lower-left corners of the target: the middle image
            // stretches between the two fixed end images to a height of 58, with Tile wrap mode
            // setting how its edge pixels are sampled.
            Point[] middle = new Point[] { new Point(this.design.Images.FixedLeft.Width, 0), 
                new Point(this.Width - this.design.Images.FixedRight.Width, 0), new Point(this.design.Images.FixedLeft.Width, 58) };
            g.DrawImage(design.Images.FixedMiddle, middle, new Rectangle(0, 0, this.design.Images.FixedMiddle.Width, this.design.Images.FixedMiddle.Height),
                GraphicsUnit.Pixel, imageAttributes);
            g.DrawImage(this.design.Images.FixedLeft, 0, 0);
            g.DrawImage(this.design.Images.FixedRight, this.Width - design.Images.FixedRight.Width, 0);

            int currentTop = this.design.ButtonPadding;

            for (int i = 0; i < this.buttons.Count; i++)
            {
                // currentTop holds the running x position, so the buttons are laid out again on
                // every paint from their current Widths.
                this.buttons[i].Left = currentTop;

                // Inclusive overlap test: a clip from X 0 to 10 still draws a button whose Left is
                // 10, because the edges only touch.
                if (e.ClipRectangle.X + e.ClipRectangle.Width >= this.buttons[i].Left && this.buttons[i].Left + this.buttons[i].Width >= e.ClipRectangle.X)
                    this.buttons[i].DrawButton(g);

                currentTop += this.buttons[i].Width + this.design.ButtonPadding;
            }


            // Copies the whole buffer to the screen, scaled to the control's current Width and
            // Height.
            e.Graphics.DrawImage(buffer, 0, 0, this.Width, this.Height);
        }
    }
}
