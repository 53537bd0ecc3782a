/*
 * Lists fifteen facility categories coded 1 to 15, each with a Description attribute holding
 * display text; no member has 0, which is the enum's default value.
 */
using System.ComponentModel;


namespace DalbeRa
{
    public enum FacilityCategory
    {

        [Description("FLNG")]  FLNG = 1,
        [Description("Onshore")] Onshore = 2,
        /// <summary>
        /// ToString returns the member name, so this value prints as Semi_Fixed; the Description
        /// text can only be read through reflection.
        /// </summary>
        [Description("Semi Fixed")] Semi_Fixed = 3,
       [Description("Unknown")]  Unknown = 4,
        [Description("TLP")]  TLP = 5,
        [Description("Extended Reach")]  ExtendedReach = 6,
        [Description("FPSO")]    FPSO = 7,
        [Description("Spar")]    Spar = 8, 
        [Description("ConcreteGB")]  ConcreteGB = 9, 
        [Description("Offshore other")]  Offshore_other = 15,
        [Description("Not in use")]   NOT_IN_USE = 10,
        [Description("Semi")]  Semi = 11,
        [Description("Steel Platform")] SteelPlatform = 12, 
       [Description("Manifold")]  Manifold = 13,
        [Description("Subsea")]  Subsea = 14

    }
}
