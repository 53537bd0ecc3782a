/*
 * A search bar control that does no searching itself: it reports what the user types and which way
 * they want to move, through events, and the host writes the results back. Typing raises
 * SearchTextChanged. The up and down images and the Up, Down, Enter and Escape keys raise
 * PreviousMatchRequested, NextMatchRequested or CloseRequested. The host then calls
 * SetCounterLabelValue and SetItemSelectedName to show the match position and the selected item's
 * name. Empty text and a lone "*" both count as no search, both when the text is reported and when
 * the counter is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// Pairs a rectangle with a link string; both are fixed at construction because their setters
    /// are private.
    /// </summary>
    internal class MoreInfoLinkRectangle
    {
        public RectangleF Rectangle { get; private set; }
        public string Link { get; private set; }

        public MoreInfoLinkRectangle(RectangleF rect, string link)
        {
            Rectangle = rect;
            Link = link;
        }
    }

    public partial class FindControl : UserControl
    {
        public event StringParamDelegate SearchTextChanged;
        public event NoParamDelegate PreviousMatchRequested;
        public event NoParamDelegate NextMatchRequested;
        /// <summary>
        /// Raised with this control as the argument, so a host with several find bars can tell
        /// which one asked to close.
        /// </summary>
        public event ObjectParamDelegate CloseRequested;

        public FindControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Up, Down, Enter and Escape are handled here, before the text box sees them, and true is
        /// returned even when no handler is attached. These keys therefore never reach the text
        /// box, so Up and Down do not move its caret.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Up)
            {
                if (this.PreviousMatchRequested != null)
                {
                    this.PreviousMatchRequested();
                }
                return true;
            }
            else if ((keyData == Keys.Down) || (keyData == Keys.Enter))
            {
                if (this.NextMatchRequested != null)
                {
                    this.NextMatchRequested();
                }
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                if (this.CloseRequested != null)
                {
                    this.CloseRequested(this);
                }
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// True only for text that is neither empty nor "*"; for example "*" gives false, so the
        /// host receives "" and the counter is cleared.
        /// </summary>
        private bool checkFindTextBox()
        {
            string searchText = findTextBox.Text;
            if ((searchText == null))
            {
                return false;
            }

            return searchText != "" && searchText != "*";
        }

        /// <summary>
        /// Clearing the text box raises TextChanged, which sends "" to SearchTextChanged. Because
        /// the text then fails checkFindTextBox, the (0, 0) counter call blanks the label instead
        /// of showing "No match".
        /// </summary>
        public override void ResetText()
        {
            this.findTextBox.Text = string.Empty;
            this.SetItemSelectedName(string.Empty);
            this.SetCounterLabelValue(0, 0);
        }

        /// <summary>
        /// A name such as "Box" is shown as "(Box)"; null or empty clears the label.
        /// </summary>
        public void SetItemSelectedName(string pItemSelectedName)
        {
            if (string.IsNullOrEmpty(pItemSelectedName))
                this.itemSelectedLabel.Text = string.Empty;
            else
                this.itemSelectedLabel.Text = "(" + pItemSelectedName + ")";
        }

        public string GetFindString()
        {
            return this.findTextBox.Text;
        }

        /// <summary>
        /// For example (3, 7) shows "3 of 7" in black, and any number with total 0 shows "No match"
        /// in red. When there is no usable search text the label is blanked and its colour is left
        /// as it was.
        /// </summary>
        public void SetCounterLabelValue(int number, int total)
        {
            if (checkFindTextBox())
            {
                if (total != 0)
                {
                    this.counterLabel.Text = number.ToString() + " of " + total.ToString();
                    this.counterLabel.ForeColor = Color.Black;
                }
                else
                {
                    this.counterLabel.Text = "No match";
                    this.counterLabel.ForeColor = Color.Red;
                }
            }
            else
            {
                this.counterLabel.Text = "";
            }
        }

        /// <summary>
        /// Nothing is computed when no one listens; otherwise the host gets either the real text or
        /// "" for an empty or "*" entry.
        /// </summary>
        private void findTextBox_TextChanged(object sender, EventArgs e)
        {
            if (this.SearchTextChanged != null)
            {
                if (checkFindTextBox())
                {
                    this.SearchTextChanged(this.findTextBox.Text);
                }
                else
                {
                    this.SearchTextChanged("");
                }
            }
        }

        /// <summary>
        /// The designer attaches this handler to prevPic's Click.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (this.PreviousMatchRequested != null)
            {
                this.PreviousMatchRequested();
            }
        }

        private void nextPic_Click(object sender, EventArgs e)
        {
            if (this.NextMatchRequested != null)
            {
                this.NextMatchRequested();
            }
        }

        private void closePic_Click(object sender, EventArgs e)
        {
            if (this.CloseRequested != null)
            {
                this.CloseRequested(this);
            }
        }

        /// <summary>
        /// Each MouseEnter shows the hover image, and the matching MouseLeave puts back the image
        /// the designer set.
        /// </summary>
        private void prevPic_MouseEnter(object sender, EventArgs e)
        {
            this.prevPic.Image = Properties.Resources.findUpOver;
        }

        private void prevPic_MouseLeave(object sender, EventArgs e)
        {
            this.prevPic.Image = Properties.Resources.findUp;
        }

        private void nextPic_MouseEnter(object sender, EventArgs e)
        {
            this.nextPic.Image = Properties.Resources.findDownOver;
        }

        private void nextPic_MouseLeave(object sender, EventArgs e)
        {
            this.nextPic.Image = Properties.Resources.findDown;
        }

        private void closePic_MouseEnter(object sender, EventArgs e)
        {
            this.closePic.Image = Properties.Resources.findCloseOver;
        }

        private void closePic_MouseLeave(object sender, EventArgs e)
        {
            this.closePic.Image = Properties.Resources.findClose;
        }

        /// <summary>
        /// Signatures for the control's events; none of them return a value.
        /// </summary>
        public delegate void StringParamDelegate(string param);

        public delegate void NoParamDelegate();

        public delegate void ObjectParamDelegate(object param);
    }
}
