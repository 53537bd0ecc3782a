/*
 * Owner-drawn combo box listing each font family from FontLibrary, if the library has loaded, and
 * drawing each entry in its own family at size 10. SetDefaultFontFamily picks the starting entry
 * by name. The selection override keeps SelectedFontFamily in step with the chosen item, so
 * callers read that property after a selection.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class FontPickerComboBox : ComboBox
    {
        internal FontFamily SelectedFontFamily { get; private set; }

        public FontPickerComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;

            if (FontLibrary.Loaded)
            {
                foreach (FontFamily fontFamily in FontLibrary.Fonts)
                {
                    var item = new FontPickerComboBoxItem(fontFamily);
                    Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Picks the first item whose family name matches exactly, using ordinal case-sensitive ==.
        /// If none matches it falls back to item 0, and on an empty list nothing is selected.
        /// </summary>
        internal void SetDefaultFontFamily(string name)
        {
            for (int i = 0; i < Items.Count; ++i)
            {
                if (((FontPickerComboBoxItem)Items[i]).FontFamily.Name == name)
                {
                    SelectedIndex = i;
                    return;
                }
            }

            // if here then not found

            if (Items.Count > 0)
                SelectedIndex = 0;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index > Items.Count)
                return;

            var fontFamily = ((FontPickerComboBoxItem)Items[e.Index]).FontFamily;

            e.Graphics.DrawString(fontFamily.Name,
                                  new Font(fontFamily, 10),
                                  Brushes.Black,
                                  new PointF(e.Bounds.Left, e.Bounds.Top));
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            // With no selected item, SelectedFontFamily keeps its old value and the base event is
            // not raised, so handlers don't fire when the selection clears.
            if (SelectedItem != null)
            {
                SelectedFontFamily = ((FontPickerComboBoxItem)SelectedItem).FontFamily;
                base.OnSelectedIndexChanged(e);
            }
        }
    }
}
