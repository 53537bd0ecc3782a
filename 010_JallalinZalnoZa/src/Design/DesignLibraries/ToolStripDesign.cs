/*
 * Holds the tool strip images, icons, button size, paddings, font and divider pen as getter-only
 * auto-properties, set once at construction. LoadDesign creates the single instance on the first
 * call and reuses it after that.
 */
using Jallalin.ZalnoZa.Design.ImageLibraries;
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class ToolStripDesign
    {
        private static ToolStripDesign instance;

        public ToolStripImages Images { get; } = ImageLibrary.ToolStripImages;
        public ToolStripIcons Icons { get; } = ImageLibrary.ToolStripIcons;
        /// <summary>
        /// Size takes width then height, so buttons are 25 wide and 65 tall.
        /// </summary>
        public Size ButtonSize { get; } = new Size(25, 65);
        public int ButtonPadding { get; } = 3;
        public int ButtonInternalPadding { get; } = 5;
        public Font ButtonFont { get; } = new Font("Arial", 8f);
        public Pen DividerPen { get; } = new Pen(Color.FromArgb(171, 192, 210));

        private ToolStripDesign() { }

        public static ToolStripDesign LoadDesign()
        {
            if (instance == null)
                instance = new ToolStripDesign();
            return instance;
        }
    }
}
