/*
 * Wraps a Conversion for a combo box, which shows the item's ToString, here passed straight
 * through to the Conversion.
 */
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    class ConversionComboBoxItem
    {
        public Conversion Conversion { get; private set; }

        public ConversionComboBoxItem(Conversion c)
        {
            Conversion = c;
        }

        override public string ToString()
        {
            return Conversion.ToString();
        }
    }
}
