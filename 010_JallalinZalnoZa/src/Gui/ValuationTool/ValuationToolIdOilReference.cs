/*
 * Collects fixed oil reference IDs as constants: ID for the group and one value per reference
 * price, including one named Unknown.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolIdOilReference
    {
        public const uint ID = 103628502;
        public const uint BrentOilPrice = 103628506;
        public const uint ClearbrookOilPrice = 124954062;
        public const uint LightLouisianaSweetOilPrice = 103628508;
        public const uint Unknown = 103628509;
        public const uint WcsOilPrice = 103628510;
        public const uint WtiCushingOilPrice = 103628511;
        public const uint WtiMidlandOilPrice = 103628512;
    }
}
