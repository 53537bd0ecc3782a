/*
 * Draws only its text, in dark gray, 7 px in from its left edge and lowered by the design's top
 * item padding.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using DesignLibraries = Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    class ItemEmpty : ToolPanelItem
    {
        internal ItemEmpty(string text) : base(text)
        {
        }
        internal override void Draw(Graphics g)
        {
            g.DrawString(text, DesignLibraries.GeneralDesign.Instance.DefaultText.Font, Brushes.DarkGray, x + 7, y + design.ItemPadding.Top);
        }
    }
}
