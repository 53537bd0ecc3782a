/*
 * Gathers the font, item design, checkbox images and range images used to draw a search tree;
 * LoadDesign builds a new instance on every call instead of sharing one. All values are read from
 * DesignLibrary and ImageLibrary at construction, so both libraries must be loaded first.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    class SearchTreeDesign
    {
        /// <summary>
        /// This is read when the instance is created, and the setter lets a caller swap in another
        /// ItemDesign afterwards.
        /// </summary>
        private ItemDesign itemDesign = DesignLibrary.ItemDesign;
        private Font font = new Font("Arial", 9.0f);
        private Image checkBoxUnchecked;
        private Image checkBoxChecked;
        private StateImages rangeStart;
        private StateImages rangeEnd;

        public Image CheckBoxUnchecked
        {
            get { return this.checkBoxUnchecked; }
        }
        public Image CheckBoxChecked
        {
            get { return this.checkBoxChecked; }
        }
        public StateImages RangeStart
        {
            get { return this.rangeStart; }
        }
        public StateImages RangeEnd
        {
            get { return this.rangeEnd; }
        }

        internal ItemDesign ItemDesign
        {
            get { return this.itemDesign; }
            set { this.itemDesign = value; }
        }
        public Font Font
        {
            get { return this.font; }
        }

        /// <summary>
        /// The checkbox images are taken as they are, while the range image sets go through
        /// Clone().
        /// </summary>
        private SearchTreeDesign()
        {
            this.checkBoxUnchecked = ImageLibrary.General.CheckBoxUnchecked;
            this.checkBoxChecked = ImageLibrary.General.CheckBoxChecked;
            this.rangeStart = ImageLibrary.SearchPanel.RangeStart.Clone();
            this.rangeEnd = ImageLibrary.SearchPanel.RangeEnd.Clone();
        }

        public static SearchTreeDesign LoadDesign()
        {
            return new SearchTreeDesign();
        }
    }
}
