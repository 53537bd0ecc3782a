/*
 * Groups the colours, pen, font, padding and header images used to draw a field list view. Every
 * value is fixed when an instance is created, and the three header images are loaded from their
 * files each time an instance is made.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design
{
    class FieldListViewDesign
    {
        /// <summary>
        /// Each read builds a new SolidBrush from BackgroundColor, so callers get a separate brush
        /// every time.
        /// </summary>
        public Brush Background
        {
            get { return new SolidBrush(this.BackgroundColor); }
        }

        public Color BackgroundColor
        {
            get;
        } = Color.FromArgb(252, 252, 252);

        public Pen Border
        {
            get;
        } = new Pen(Color.FromArgb(105, 161, 191),1);

        public TextElement Header
        {
            get;
        } = new TextElement(new Font("Arial",10.0f), Color.FromArgb(60, 60, 60));

        public Color HeaderBackgroundColor
        {
            get;
        } = Color.FromArgb(167, 186, 197);

        public ElementPadding HeaderPadding
        {
            get;
        } = new ElementPadding(3, 4);

        internal Image HeaderBackgroundLeft
        {
            get;
        } = GeneralImages.LoadImage("Graphics/FieldListView/headerLeft.png");

        internal Image HeaderBackgroundMiddle
        {
            get;
        } = GeneralImages.LoadImage("Graphics/FieldListView/headerMiddle.png");

        internal Image HeaderBackgroundRight
        {
            get;
        } = GeneralImages.LoadImage("Graphics/FieldListView/headerRight.png");
    }
}
