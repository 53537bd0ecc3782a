/*
 * Holds one font family for FontPickerComboBox, and ToString gives the family name the combo box
 * uses as item text.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class FontPickerComboBoxItem
    {
        internal FontFamily FontFamily { get; private set; }

        public FontPickerComboBoxItem(FontFamily fontFamily)
        {
            FontFamily = fontFamily;
        }

        public override string ToString()
        {
            return FontFamily.Name;
        }
    }
}
