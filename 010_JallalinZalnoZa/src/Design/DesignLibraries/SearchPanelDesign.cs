/*
 * Provides search panel images, a tab font, a vertical tab string format and two tab text brushes.
 * LoadDesign returns a new instance on each call, so every caller gets fresh Font, StringFormat
 * and Brush objects.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class SearchPanelDesign
    {
        private SearchPanelImages images;
        public SearchPanelImages Images
        {
            get { return images; }
        }

        private Font searchTabFont = new Font("Arial", 9f);
        public Font SearchTabFont
        {
            get { return searchTabFont; }
        }

        private StringFormat searchTabSf = new StringFormat();
        public StringFormat SearchTabSf
        {
            get { return searchTabSf; }
        }

        private Brush searchTabText;
        public Brush SearchTabText
        {
            get { return searchTabText; }
        }

        private Brush searchTabTextF;
        public Brush SearchTabTextF
        {
            get { return searchTabTextF; }
        }

        private SearchPanelDesign()
        {
            images = ImageLibrary.SearchPanel;
            // Assigning FormatFlags replaces any earlier flags with DirectionVertical alone, so
            // tab text runs top to bottom.
            searchTabSf.FormatFlags = StringFormatFlags.DirectionVertical;
            searchTabText = new SolidBrush(Color.FromArgb(119, 119, 119));
            // SearchTabTextF (76, 82, 98) is darker than SearchTabText (119, 119, 119).
            searchTabTextF = new SolidBrush(Color.FromArgb(76, 82, 98));
        }

        public static SearchPanelDesign LoadDesign()
        {
            return new SearchPanelDesign();
        }
    }
}
