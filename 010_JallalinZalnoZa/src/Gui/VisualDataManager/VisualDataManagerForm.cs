/*
 * Shows one scrolling window that hosts a Visualizer control. ShowVisualData brings an open,
 * visible window to the front and otherwise creates and shows a new one.
 */
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;
using System.Drawing;

namespace Jallalin.ZalnoZa.Gui.VisualDataManager
{
    public partial class VisualDataManagerForm : Form
    {
        private static VisualDataManagerForm instance;

        internal static void ShowVisualData()
        {
            if (instance == null || !instance.Visible)
            {
                instance = new VisualDataManagerForm();
                instance.Show();
            }
            else
            {
                instance.BringToFront();
            }
        }

        private VisualDataManagerForm()
        {
            InitializeComponent();

            this.AutoScroll = true;
            this.StartPosition = FormStartPosition.Manual;
            // Converts a point in the main tab panel's coordinates to the screen, so the window's
            // right edge sits 20 pixels inside the panel's Right value, 112 pixels down.
            this.Location = TabPanel.MainInstance.PointToScreen(new Point(TabPanel.MainInstance.Right - this.Width - 20, 112));


            var visualizer = new Visualizer();
            visualizer.Location = new Point(0, 0);
            this.Controls.Add(visualizer);
        }
    }
}
