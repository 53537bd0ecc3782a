/*
 * Shows a full name in a read-only label beside an editable short name, and keeps the short name
 * free of the characters / \ : * " < > | ? and at most 31 characters long. The constructor fills
 * both controls and stores the ID. When focus leaves the text box, the text is cleaned again and
 * AssetNameChanged is raised, so listeners read AssetName only after cleaning. Duplicate colours
 * only the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public partial class ValuationToolAssetName : UserControl
    {
        public event EventHandler AssetNameChanged;

        public string AssetName
        {
            get
            {
                return inputName.Text;
            }
        }

        public uint ID { get; set; }

        public ValuationToolAssetName()
        {
            InitializeComponent();
        }


        private bool _duplicate;

        public bool Duplicate
        {
            get
            {
                return _duplicate;
            }
            set
            {
                // Red marks a duplicate; false restores the default colour.
                if (value) { infoName.ForeColor = System.Drawing.Color.Red; }
                else { infoName.ForeColor = Control.DefaultForeColor; }
                _duplicate = value;
            }
        }



        public ValuationToolAssetName(uint id, string name, string shortName) : this()
        {
            infoName.Text = name;

            // This tests the raw length, not the cleaned one. Example: 40 characters with nothing
            // removed become the first 27, then ", ", then the last two raw characters, 31 in all.
            if (shortName.Length > 31)
            {
                // Keeps up to 27 cleaned characters, then ", " and the last two characters of the
                // original: 27 + 2 + 2 = 31 at most, the same cap cleanName applies.
                string cleanedShort = cleanName(shortName, false);
                // Dropping trailing commas stops the join from giving ",, ".
                string substrName = cleanedShort.Substring(0, Math.Min(27, cleanedShort.Length)).TrimEnd(new char[] { ',' });
                inputName.Text = string.Format("{0}, {1}", substrName, shortName.Substring(shortName.Length - 2));
            }
            else
                inputName.Text = cleanName(shortName);

            ID = id;
        }

        private string cleanName(string name)
        {
            return cleanName(name, true);
        }

        private string cleanName(string name, bool clip)
        {
            // Each removal can shorten the text, so the 31-character clip below applies to the
            // cleaned length. Example: 33 characters with 3 removed become 30 and are not clipped.
            string cleanName = name;
            cleanName = cleanName.Replace("/", "");
            cleanName = cleanName.Replace(@"\", "");
            cleanName = cleanName.Replace(":", "");
            cleanName = cleanName.Replace("*", "");
            cleanName = cleanName.Replace(@"""", "");
            cleanName = cleanName.Replace(@"<", "");
            cleanName = cleanName.Replace(@">", "");
            cleanName = cleanName.Replace(@"|", "");
            cleanName = cleanName.Replace(@"?", "");

            if (cleanName.Length > 31 && clip)
                cleanName = cleanName.Substring(0, 31);

            return cleanName;
        }

        private void inputName_TextChanged(object sender, EventArgs e)
        {

        }

        private void inputName_Enter(object sender, EventArgs e)
        {
        }

        private void inputName_Leave(object sender, EventArgs e)
        {
            // TextChanged does nothing, so typed text is cleaned only here.
            inputName.Text = cleanName(inputName.Text);
            AssetNameChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
