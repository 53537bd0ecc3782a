/*
 * Holds three fixed widths for the main container: 240 for the tool panel, and 200 for the filter
 * panel when expanded or 27 when collapsed. LoadDesign creates the one instance on the first call
 * and returns it after that.
 */
namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
    class MainContainerDesign
    {
        private static MainContainerDesign instance;

        private int toolPanelWidth = 240;
        public int ToolPanelWidth
        {
            get { return toolPanelWidth; }
        }

        private int filterPanelExpandedDefaultWidth = 200;
        public int FilterPanelExpandedDefaultWidth
        {
            get { return filterPanelExpandedDefaultWidth; }
        }

        private int filterPanelCollapsedWidth = 27;
        public int FilterPanelCollapsedWidth
        {
            get { return filterPanelCollapsedWidth; }
        }

        private MainContainerDesign() { }

        public static MainContainerDesign LoadDesign()
        {
            if (instance == null)
                instance = new MainContainerDesign();
            return instance;
        }
    }
}
