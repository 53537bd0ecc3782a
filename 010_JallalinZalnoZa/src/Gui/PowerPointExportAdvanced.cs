/*
 * Shows one checkbox for map auto-zoom with OK and Cancel. Only the OK handler creates
 * MapExportSettings, so a caller that reads it after ShowDialog finds null whenever the dialog
 * closed any other way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// The "Advanced" map options of the PowerPoint exporter. MapExportSettings holds the choice
    /// after OK and stays null after Cancel, so the exporter keeps its own settings.
    /// </summary>
    internal class PowerPointExportAdvanced : Form
    {
        private readonly CheckBox mapAutoZoom;

        public MapExportSettings MapExportSettings { get; private set; }

        public PowerPointExportAdvanced()
        {
            Text = "Advanced export settings";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 72);

            mapAutoZoom = new CheckBox
            {
                Text = "Zoom the map to the data of each slide",
                Location = new Point(12, 9),
                AutoSize = true
            };
            // OK has no DialogResult of its own. Its handler sets the result after storing the
            // settings, so the form cannot close as OK without them.
            var actionOk = new Button { Text = "OK", Location = new Point(91, 37), Size = new Size(75, 23) };
            actionOk.Click += actionOk_Click;
            // Cancel closes the form through its DialogResult alone and leaves MapExportSettings
            // untouched.
            var actionCancel = new Button { Text = "Cancel", Location = new Point(172, 37), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.Add(mapAutoZoom);
            Controls.Add(actionOk);
            Controls.Add(actionCancel);
            AcceptButton = actionOk;
            CancelButton = actionCancel;
        }

        private void actionOk_Click(object sender, EventArgs e)
        {
            MapExportSettings = new MapExportSettings { MapAutoZoom = mapAutoZoom.Checked };
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
