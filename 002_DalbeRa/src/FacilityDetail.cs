/*
 * Names thirty detailed facility types whose codes cover 0 through 29 once each, in an order
 * unrelated to how they are listed.
 */
namespace DalbeRa
{
    public enum FacilityDetail
    {
        /// <summary>
        /// unkown (0) and Unknown (7) are distinct members; default(FacilityDetail) is unkown
        /// because it holds 0.
        /// </summary>
        unkown = 0,
        TiebackToManifold = 1,
        FixedAndFloaterSmall = 18,
        FixedAndFloaterMedium = 2,
        FixedAndFloaterLarge = 25,
        WellheadPlf = 4,
        Smallsteel = 6,
        MediumSteel = 19,
        LargeSteel = 5,
        Unknown = 7,
        SemiSmall = 23,
        SemiMedium = 8,
        SemiLarge = 10,
        Industrial_plant = 9,
        Land = 11,
        TLP = 12,
        ExtendedReach = 13,
        FPSO = 14,
        FPSO_Owned = 26,
        FPSO_Rented = 27,
        FPSO_Leased = 28,
        FLNG = 3,
        Spar = 15,
        Concrete_GB = 20,
        Offshore_other = 29,
        NOT_IN_USE = 21,
        SubseaToFloater = 22,
        SubseaToFixed=16,
        SubseaToOnshore=17,
        SubseaToUnknown = 24
    }
}
