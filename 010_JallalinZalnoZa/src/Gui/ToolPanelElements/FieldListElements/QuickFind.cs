/*
 * A panel hosting a text box whose trimmed, lowercased text becomes a filter that Match tests
 * names against. Each text change re-parses the filter: a leading "." sets SearchMembers and is
 * removed, and "*" splits it into pieces that must start, end or appear in the value, where "?"
 * stands for any one character. Keys typed in the box are turned into events: Escape clears it,
 * Return raises FilterSelection, Tab raises FilterSelectNext, and other keys are passed on through
 * KeyIsDown and KeyIsUp. While a filter is active the panel grows a strip that paints the
 * FilterMatch count, which the owner sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.Controls;


namespace Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements
{
    class QuickFind : Panel
    {
        QuickFindDesign design = Jallalin.ZalnoZa.Design.DesignLibrary.QuickFindDesign;
        RETextBox filterBox = new RETextBox();
        string filterText = "";
        string[] filters;
        internal event FilterChangedHandler FilterChanged;
        internal event FilterSelectionHandler FilterSelection;
        internal event FilterSelectNextHandle FilterSelectNext;
        internal event EventHandler SpecialPaste;
        internal event KeyChangedHandler KeyIsDown;
        internal event KeyChangedHandler KeyIsUp;
        bool activeFilter = false;
        internal bool ActiveFilter
        {
            get
            {
                return activeFilter;
            }
            set
            {
                // Resizes only on a real change, since setSize adds or removes the description
                // strip's height.
                if (activeFilter != value)
                {
                    activeFilter = value;
                    setSize();
                }
            }
        }
        int filterMatch = 0;
        internal int FilterMatch
        {
            get
            {
                return filterMatch;
            }
            set
            {
                // Repaints on change so the strip's result count stays current.
                if (filterMatch != value)
                {
                    filterMatch = value;
                    this.Invalidate();
                }
            }
        }
        bool searchMembers = false;
        /// <summary>
        /// Set to true by the text handler when the filter began with "." and reset on every
        /// re-parse.
        /// </summary>
        public bool SearchMembers
        {
            get { return searchMembers; }
            set { searchMembers = value; }
        }
        internal QuickFind()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.Controls.Add(filterBox);
            filterBox.TextChanged += new EventHandler(filterBox_TextChanged);
            filterBox.KeyDown += new KeyEventHandler(filterBox_KeyDown);
            filterBox.KeyUp += new KeyEventHandler(filterBox_KeyUp);
            filterBox.Enter += new EventHandler(filterBox_Enter);
            filterBox.Click += new EventHandler(filterBox_Click);

            filterBox.SpecialPaste += new EventHandler(filterBox_SpecialPaste);
            // Sizes the panel for the inactive state before any text is typed.
            setSize();
        }

        void filterBox_SpecialPaste(object sender, EventArgs e)
        {
            if (this.SpecialPaste != null)
            {
                this.SpecialPaste(this, e);
            }
        }

        private void setSize()
        {
            if (activeFilter)
            {
                // The extra DescriptionBoxHeight is the area OnPaint fills with the result strip.
                this.Height = filterBox.Height + design.FilterBoxPadding.Top + design.FilterBoxPadding.Bottom + design.DescriptionBoxHeight;
            }
            else
            {
                this.Height = filterBox.Height + design.FilterBoxPadding.Top + design.FilterBoxPadding.Bottom;
            }            
        }

        /// <summary>
        /// Lets the owner send keypresses received elsewhere into the filter box.
        /// </summary>
        internal void KeyIsPressed(KeyPressEventArgs e)
        {
            filterBox.InvokeKeyPress(e);
        }

        void filterBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Clearing the text raises TextChanged, which turns the filter off and raises
                // FilterChanged.
                filterBox.Text = "";
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                if (this.KeyIsDown != null)
                {
                    this.KeyIsDown(e);
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                if (FilterSelection != null)
                {
                    FilterSelection();
                }
            }
            else if (e.KeyCode == Keys.Tab)
            {
                e.Handled = true;
                if (FilterSelectNext != null)
                {
                    FilterSelectNext(0);
                }
            }
            else
            {
                if (this.KeyIsDown != null)
                {
                    this.KeyIsDown(e);
                }
            }
        }

        void filterBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.KeyIsUp != null)
            {
                this.KeyIsUp(e);
            }
        }

        void filterBox_TextChanged(object sender, EventArgs e)
        {
            // Re-parses when the trimmed text differs from the stored filter, or equals it while
            // SearchMembers is on: typing ".x" stores "x" with SearchMembers true, and deleting
            // the "." leaves "x", which must still be re-parsed to clear SearchMembers.
            if (!filterText.Equals(filterBox.Text.Trim()) || (filterText.Equals(filterBox.Text.Trim()) && searchMembers))
            {
                filterText = filterBox.Text.Trim().ToLower();
                SearchMembers = false;
                if (filterText != "")
                {
                    ActiveFilter = true;
                    if (filterText.StartsWith("."))
                    {
                        SearchMembers = true;
                        filterText = filterText.Substring(1);
                    }
                    // Empty pieces are kept, so "ab*" gives ["ab", ""] and an empty first or last
                    // piece means no start or end anchor in Match.
                    filters = filterText.Split(new string[] { "*" }, StringSplitOptions.None);

                    filterStart = "";
                    filterEnd = "";
                    filterMiddle = filterText;

                    // For "ab<cd>ef" the '<' split gives start "ab" and middle "cd>ef", then the
                    // '>' split gives middle "cd" and end "ef"; pieces after a second '<' or '>'
                    // are dropped.
                    string[] parts = filterMiddle.Split(new char[] { '<' });
                    if (parts.Length > 1)
                    {
                        filterStart = parts[0];
                        filterMiddle = parts[1];
                    }
                    parts = filterMiddle.Split(new char[] { '>' });
                    if (parts.Length > 1)
                    {
                        filterEnd = parts[1];
                        filterMiddle = parts[0];
                    }
                }
                else
                {
                    ActiveFilter = false;
                }

                // Raised for both activation and clearing, with the new ActiveFilter state.
                if (FilterChanged != null)
                {
                    FilterChanged(this, activeFilter);
                }
            }
        }

        void filterBox_Enter(object sender, EventArgs e)
        {

        }

        void filterBox_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Compares from the first character, returning true as soon as every match character is
        /// used; a value shorter than the pattern returns false. Callers pass only non-empty
        /// patterns.
        /// </summary>
        private bool startsWith(string full, string match)
        {
            char[] fullArray = full.ToCharArray();
            char[] matchArray = match.ToCharArray();
            int maIndex = 0;
            for (int fuIndex = 0; fuIndex < fullArray.Length; fuIndex++)
            {
                if (matchArray[maIndex] == fullArray[fuIndex] || matchArray[maIndex] == '?')
                {
                    maIndex++;
                }
                else
                {
                    return false;
                }
                if (maIndex >= matchArray.Length)
                {
                    return true;
                }
            }
            return false;
        }

        private bool endsWith(string full, string match)
        {
            // Lines the pattern up against the last match.Length characters of the value.
            if (full.Length < match.Length)
            {
                return false;
            }
            char[] fullArray = full.ToCharArray();
            char[] matchArray = match.ToCharArray();

            int maIndex = 0;
            for (int fuIndex = fullArray.Length - matchArray.Length; fuIndex < fullArray.Length; fuIndex++)
            {
                if (matchArray[maIndex] == fullArray[fuIndex] || matchArray[maIndex] == '?')
                {
                    maIndex++;
                }
                else
                {
                    return false;
                }
                if (maIndex >= matchArray.Length)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// On a mismatch the position steps back by the matched count so the loop retries one past
        /// the previous start; for "aab" and "ab" the first try fails at index 1, the retry matches
        /// at 1–2 and returns 2 - 2 + 1 = 1.
        /// </summary>
        private int indexOf(string full, string match, int startIndex)
        {
            char[] fullArray = full.ToCharArray();
            char[] matchArray = match.ToCharArray();
            int maIndex = 0;
            for (int fuIndex = startIndex; fuIndex < fullArray.Length; fuIndex++)
            {
                if (matchArray[maIndex] == fullArray[fuIndex] || matchArray[maIndex] == '?')
                {
                    maIndex++;
                }
                else
                {
                    fuIndex -= maIndex;
                    maIndex = 0;
                }
                if (maIndex >= matchArray.Length)
                {
                    return fuIndex - maIndex + 1;
                }
            }
            return -1;
        }

        internal bool Match(string value)
        {
            // With no filter, or an empty value, everything matches.
            if (!activeFilter || string.IsNullOrEmpty(value))
            {
                return true;
            }

            string valueToUse = value.ToLower();

            if (filters.Length == 0)
            {
                return false;
            }
            else if (filters.Length == 1)
            {
                // A single piece is a plain substring test, so "?" is taken literally here.
                return valueToUse.Contains(filters[0]);
            }
            else
            {
                // For "ab*c*d" the pieces are ["ab", "c", "d"]: "abxcyd" starts with "ab", ends
                // with "d", and has "c" at index 3, so matchesFromIndex becomes 4 and the value
                // matches.
                int matchesFromIndex = 0;
                if (filters[0] != "" && !startsWith(valueToUse, filters[0]))
                {
                    return false;
                }
                if (filters[filters.Length - 1] != "" && !endsWith(valueToUse, filters[filters.Length - 1]))
                {
                    return false;
                }

                for (int i = 1; i < filters.Length - 1; i++)
                {
                    if (filters[i] != "")
                    {
                        int newindex = indexOf(valueToUse, filters[i], matchesFromIndex);
                        // indexOf returns -1 when the piece is absent, which fails the whole
                        // match; each later piece is searched after the end of the previous one.
                        if (newindex >= matchesFromIndex)
                        {
                            matchesFromIndex = newindex + filters[i].Length;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        internal void ClearFilter()
        {
            filterBox.Text = "";
        }

        internal void FilterFocus()
        {
            filterBox.Focus();
            // Selecting all lets new typing replace the old filter.
            filterBox.SelectAll();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clip = e.Graphics.Clip;
            g.Clear(this.BackColor);
            g.DrawString("Quick find:", design.Title.Font, design.Title.Brush, design.TitlePadding.Left, design.TitlePadding.Top);
            if (activeFilter)
            {
                // The strip sits right below the text box and its padding, the same offset setSize
                // uses for the height.
                g.FillRectangle(design.DescriptionBackBrush, 0, filterBox.Height + design.FilterBoxPadding.Top + design.FilterBoxPadding.Bottom, this.Width, design.DescriptionBoxHeight);
                string msg;
                // A count of zero or less shows "No results".
                if (filterMatch > 0)
                {
                    msg = "Results (" + filterMatch.ToString() + ")";
                }
                else
                {
                    msg = "No results";
                }
                g.DrawString(msg, design.Description.Font, design.Description.Brush, design.DescriptionPadding.Left, filterBox.Height + design.FilterBoxPadding.Top + design.FilterBoxPadding.Bottom + design.DescriptionPadding.Top);
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            // The box starts at x = FilterBoxWidth, leaving the "Quick find:" title room on the
            // left, and stretches to the right padding.
            filterBox.Location = new Point(design.FilterBoxWidth, design.FilterBoxPadding.Top);
            filterBox.Width = this.Width - design.FilterBoxWidth - design.FilterBoxPadding.Right;
            base.OnLayout(levent);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        string filterStart = "";
        string filterMiddle = "";
        string filterEnd = "";

    }
}
