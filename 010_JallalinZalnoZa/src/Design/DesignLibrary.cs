/*
 * Holds one shared instance of each control design in static properties, which stay null until
 * LoadLibrary assigns them from each design type's LoadDesign. Other designs read these properties
 * while they are being built, as SearchTreeDesign does with ItemDesign, so LoadLibrary has to run
 * before such designs are created. ItemDesign's constructor reads ImageLibrary, so
 * ImageLibrary.LoadLibrary has to run before this LoadLibrary.
 */
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Design
{
    class DesignLibrary
    {
        public static MainContainerDesign MainContainer { get; private set; }
        public static DropDownDesignContextual DropDownFixedDesign { get; private set; }
        public static DropDownDesignContextual DropDownContextualDesign { get; private set; }
        public static TabDesign TabDesign { get; private set; }
        public static TableViewDesign TableView { get; private set; }
        public static ChartViewDesign ChartView { get; private set; }
        public static MapViewDesign MapView { get; private set; }
        public static ItemDesign ItemDesign { get; private set; }
        public static FilterPanelDesign FilterPanelDesign { get; private set; }
        public static QuickFindDesign QuickFindDesign { get; private set; }
        public static RibbonDesignFixed RibbonFixedDesign { get; private set; }
        public static RibbonDesignContextual RibbonContextualDesign { get; private set; }

        /// <summary>
        /// Calling this again reassigns every property, but ItemDesign.LoadDesign returns its
        /// cached singleton, so ItemDesign stays the same object.
        /// </summary>
        public static void LoadLibrary()
        {
            MainContainer = MainContainerDesign.LoadDesign();
            TabDesign = TabDesign.LoadDesign();
            TableView = TableViewDesign.LoadDesign();
            ChartView = ChartViewDesign.LoadDesign();
            MapView = MapViewDesign.LoadDesign();
            ItemDesign = ItemDesign.LoadDesign();
            DropDownFixedDesign = DropDownDesignContextual.LoadDesign();
            DropDownContextualDesign = DropDownDesignContextual.LoadDesign();
            FilterPanelDesign = FilterPanelDesign.LoadDesign();
            QuickFindDesign = QuickFindDesign.LoadDesign();
            RibbonFixedDesign = RibbonDesignFixed.LoadDesign();
            RibbonContextualDesign = RibbonDesignContextual.LoadDesign();
        }
    }

}
