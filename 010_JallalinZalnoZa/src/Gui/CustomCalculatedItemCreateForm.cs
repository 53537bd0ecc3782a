using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// Asked by CubeStructure.CreateCustomCalculatedItem when a custom item of the same name is
    /// already stored in "My Custom Items": OK overwrites it, Yes keeps both (the new one gets a
    /// numbered name), Ignore uses the stored item, Cancel creates nothing.
    /// </summary>
    internal class CustomCalculatedItemCreateForm : Form
    {
        public CustomCalculatedItemCreateForm()
        {
            Text = "Item with same name exists";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 95);

            Controls.Add(new Label
            {
                Text = "An item with this name is already stored in \"My Custom Items\".",
                Location = new Point(12, 15),
                Size = new Size(376, 30)
            });

            addButton("Overwrite", DialogResult.OK, 12);
            addButton("Keep both", DialogResult.Yes, 107);
            addButton("Use stored", DialogResult.Ignore, 202);
            CancelButton = addButton("Cancel", DialogResult.Cancel, 297);
        }

        private Button addButton(string text, DialogResult result, int left)
        {
            Button button = new Button { Text = text, DialogResult = result };
            button.SetBounds(left, 58, 90, 25);
            Controls.Add(button);
            return button;
        }
    }
}
