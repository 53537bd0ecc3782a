/*
 * Stores four integer edge insets and derives halves, averages and totals from them for layout
 * code; the values can be changed and are not range-checked, so negatives pass through unchanged.
 */
using System;

namespace Jallalin.ZalnoZa.Design
{
    [Serializable]
    class ElementPadding
    {
        private int top;
        private int right;
        private int bottom;
        private int left;

        public ElementPadding(int padding)
        {
            top = right = bottom = left = padding;
        }

        /// <summary>
        /// The first argument sets top and bottom and the second sets left and right, so new
        /// ElementPadding(3, 4) gives top 3, bottom 3, left 4, right 4.
        /// </summary>
        public ElementPadding(int vertical, int horisontal)
        {
            top = bottom = vertical;
            left = right = horisontal;
        }

        public ElementPadding(int top, int right, int bottom, int left)
        {
            this.top = top;
            this.right = right;
            this.bottom = bottom;
            this.left = left;
        }

        public int Top
        {
            set { top = value; }
            get { return top; }
        }

        /// <summary>
        /// Math.Round rounds halves to the even number by default, so top 5 gives 2.5 and then 2,
        /// top 3 gives 1.5 and then 2, and top 7 gives 3.5 and then 4.
        /// </summary>
        public int TopHalf
        {
            get { return (int)Math.Round((double)top / 2); }
        }
        public int Right
        {
            set { right = value; }
            get { return right; }
        }

        public int Bottom
        {
            set { bottom = value; }
            get { return bottom; }
        }

        public int Left
        {
            set { left = value; }
            get { return left; }
        }

        public int VerticalAvg
        {
            get { return (int)Math.Round((double)((top + bottom) / 2)); }
        }

        public int HorisontalAvg
        {
            get { return (int)Math.Round((double)((left + right) / 2)); }
        }

        /// <summary>
        /// Sums both vertical edges, so top 1 and bottom 2 give 3; HorizontalTotal does the same
        /// for left and right.
        /// </summary>
        public int VerticalTotal
        {
            get { return Top + Bottom; }
        }
        public int HorizontalTotal
        {
            get { return Left + Right; }
        }
    }
}
