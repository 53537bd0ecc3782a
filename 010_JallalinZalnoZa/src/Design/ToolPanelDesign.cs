/*
 * Supplies a fixed ElementPadding of 1, 0, 1, 2 as a tool panel's container padding.
 */
namespace Jallalin.ZalnoZa.Design
{
    internal class ToolPanelDesign
    {
        private ElementPadding containerPadding = new ElementPadding(1, 0, 1, 2);

        internal ElementPadding ContainerPadding
        {
            get { return containerPadding; }
        }
    }
}
