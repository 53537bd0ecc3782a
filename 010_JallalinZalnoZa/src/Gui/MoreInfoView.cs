/*
 * Control that paints label/value rows in two columns and lets link rows be clicked. Each paint,
 * and each printed page, runs draw. Draw sizes the label column to the widest label, formats each
 * value by its type, records the rectangle of every value starting with "http" in LinkRects, and
 * finally sets the control's height to fit the rows. The mouse handlers search LinkRects to show a
 * hand cursor and to open the link. Refresh clears the list so that the next paint rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    internal class MoreInfoView : Control
    {
        /// <summary>
        /// Parallel lists: row i shows Labels[i] and Values[i], so Values must be at least as long
        /// as Labels.
        /// </summary>
        internal List<string> Labels = new List<string>();
        internal List<object> Values = new List<object>();
        internal List<MoreInfoLinkRectangle> LinkRects = new List<MoreInfoLinkRectangle>();

        private void draw(Graphics g)
        {
            // Both columns use 10 pt Arial; the label column is as wide as the widest label
            // measured in it, rounded up.
            Font font = new Font("Arial", 10);
            Pen blackPen = new Pen(Brushes.Black);

            int labelWidth = 0;
            foreach (string l in Labels)
            {
                int width = (int)Math.Ceiling(g.MeasureString(l, font).Width);
                if (width > labelWidth)
                {
                    labelWidth = width;
                }
            }
            int margin = 10;
            int gap = margin;

            int x1 = margin;
            // Value column starts after both margins and the label column; for example, a widest
            // label of 80 px gives x2 = 100.
            int x2 = margin + margin + labelWidth;
            int y = margin;

            for (int pi = 0; pi < Labels.Count; pi++)
            {
                var p = Labels[pi];

                g.DrawString(p + ":", font, Brushes.Black, x1, y);
                var v = Values[pi];
                // Rows are 20 px unless a wrapped value needs more.
                int lineHeight = 20;
                if (v is DateTime)
                {
                    g.DrawString(string.Format("{0:yyyy-MM-dd}", (DateTime)v), font, Brushes.Black, x2, y);
                }
                else if (v is float)
                {
                    g.DrawString(v.ToString(), font, Brushes.Black, x2, y);
                }
                else
                {
                    // Wordwrap long texts
                    var maxWidth = this.Width - x2 - 10;
                    var textSize = g.MeasureString(v.ToString(), font, maxWidth);

                    // Case-insensitive prefix test, so a value that begins with "HTTP" also
                    // becomes an orange, clickable link.
                    if (v is string && ((string)v).ToLower().StartsWith("http"))
                    {
                        var rect = new RectangleF(x2, y, textSize.Width, textSize.Height);
                        this.LinkRects.Add(new MoreInfoLinkRectangle(rect, v.ToString()));
                        g.DrawString(v.ToString(), font, Brushes.Orange, rect);
                    }
                    else
                    {
                        g.DrawString(v.ToString(), font, Brushes.Black, new RectangleF(x2, y, textSize.Width, textSize.Height));
                    }

                    // Wrapped height plus 4 px padding, never below 20: text that measures 48 px
                    // gives a 52 px row.
                    lineHeight = Math.Max((int)textSize.Height + 4, 20);
                }

                y += lineHeight;
            }
            // Height follows the content plus a 20 px bottom margin, so the surrounding panel can
            // scroll to the last row.
            this.Height = 20 + y;
        }

        /// <summary>
        /// Writes one tab-separated line per row. Values use their plain ToString, so dates are not
        /// formatted as they are on screen.
        /// </summary>
        public void CopyToClipboard()
        {
            var builder = new StringBuilder();
            for (int pi = 0; pi < Labels.Count; pi++)
            {
                builder.Append(Labels[pi]);
                builder.Append("\t");
                builder.Append(Values[pi]);
                builder.AppendLine();
            }
            Clipboard.SetText(builder.ToString());
        }

        public override void Refresh()
        {
            this.LinkRects.Clear();
            base.Refresh();
        }

        /// <summary>
        /// Prints a single page drawn by the same draw routine, and only after the print dialog
        /// returns OK.
        /// </summary>
        internal void PrintInfo()
        {
            PrintDialog pd = new PrintDialog { Document = new PrintDocument() };
            if (pd.ShowDialog() == DialogResult.OK)
            {
                pd.Document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
                pd.Document.Print();
            }
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            draw(e.Graphics);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            draw(e.Graphics);
        }

        /// <summary>
        /// Returns the first recorded link rectangle that contains the point, or null.
        /// </summary>
        private MoreInfoLinkRectangle getRectangle(Point location)
        {
            MoreInfoLinkRectangle retRect = null;
            foreach (var rect in LinkRects)
            {
                if (rect.Rectangle.Contains(location))
                {
                    return rect;
                }
            }
            return retRect;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MoreInfoLinkRectangle rect = getRectangle(e.Location);
                if (rect != null)
                {
                    System.Diagnostics.Process.Start(rect.Link);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (getRectangle(e.Location) == null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.Hand;
            }
        }
    }
}
