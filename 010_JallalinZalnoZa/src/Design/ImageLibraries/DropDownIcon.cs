/*
 * Loads twelve toolstrip drop-down icons from Graphics/ToolStrip/DropDown/Icon: bar, column, area
 * and line, each in three variants. LoadImages creates one shared instance on first use and
 * returns that same object afterwards, so callers going through it share the same Image objects.
 * The constructor is public, so code can still build separate instances, and each one loads all
 * twelve files again.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class DropDownIcon
    {

        /// <summary>
        /// Each chart family has three images: a plain or Clustred one, a Stacked one and a 100
        /// one. Field, property and file names follow this pattern.
        /// </summary>
        private Image barClustred;
        private Image barStacked;
        private Image bar100;

        private Image columnClustred;
        private Image columnStacked;
        private Image column100;

        private Image area;
        private Image areaStacked;
        private Image area100;

        private Image line;
        private Image lineStacked;
        private Image line100;
        
        /// <summary>
        /// Stays null until the first LoadImages call, then holds the instance that every later
        /// call returns.
        /// </summary>
        private static DropDownIcon instance;
        public Image BarClustred
        {
            get { return barClustred; }
        }

        public Image BarStacked
        {
            get { return barStacked; }
        }

        public Image Bar100
        {
            get { return bar100; }
        }

        public Image ColumnClustred
        {
            get { return columnClustred; }
        }

        public Image ColumnStacked
        {
            get { return columnStacked; }
        }

        public Image Column100
        {
            get { return column100; }
        }

        public Image Area
        {
            get { return area; }
        }

        public Image AreaStacked
        {
            get { return areaStacked; }
        }

        public Image Area100
        {
            get { return area100; }
        }

        public Image Line
        {
            get { return line; }
        }

        public Image LineStacked
        {
            get { return lineStacked; }
        }

        public Image Line100
        {
            get { return line100; }
        }

        /// <summary>
        /// File names match the field names exactly, including the Clustred spelling. Renaming a
        /// file means changing the string here as well.
        /// </summary>
        public DropDownIcon()
        {
            this.barClustred = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/barClustred.png");
            this.barStacked = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/barStacked.png");
            this.bar100 = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/bar100.png");
            this.columnClustred = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/columnClustred.png");
            this.columnStacked = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/columnStacked.png");
            this.column100 = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/column100.png");
            this.area = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/area.png");
            this.areaStacked = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/areaStacked.png");
            this.area100 = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/area100.png");
            this.line = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/line.png");
            this.lineStacked = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/lineStacked.png");
            this.line100 = GeneralImages.LoadImage("Graphics/ToolStrip/DropDown/Icon/line100.png");
        }
        /// <summary>
        /// The first call pays for loading all twelve files. Later calls only return the stored
        /// reference.
        /// </summary>
        internal static DropDownIcon LoadImages()
        {
            // The null check is the only guard. An instance built directly through the public
            // constructor is never stored here.
            if (instance == null)
            {
                instance = new DropDownIcon();
            }
            return instance;
        }
    }
}
