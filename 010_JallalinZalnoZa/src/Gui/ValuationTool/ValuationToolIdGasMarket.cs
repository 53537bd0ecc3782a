/*
 * Groups fixed gas market IDs as constants; because they are const, their values are copied into
 * any code compiled against them.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolIdGasMarket
    {
        public const uint ID = 35442843;
        public const uint EastAsiaLng = 102800777;
        public const uint LocalMarket = 35670463;
        public const uint AustraliaDomestic = 66805960;
        public const uint ChinaDomestic = 52550240;
        public const uint NorthAmerica = 35442849;
        public const uint EuropeContinental = 35670465;
        public const uint UnitedKingdom = 35669429;
        public const uint RussiaDomestic = 35670466;
    }
}
