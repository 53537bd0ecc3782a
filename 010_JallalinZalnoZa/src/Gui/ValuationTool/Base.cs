/*
 * Declares the choices the valuation tool works with: cube kind, product kind, oil, liquids and
 * gas price references, and price scenario. It also declares the contract for one data package
 * that carries a table. Several members carry a Caption attribute whose first argument holds
 * readable text.
 */
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public enum ValuationToolCubeType
    {
        UCube,
        UCubeNWE,
        Shale
    }

    public enum ValuationToolOilType
    {
        Crude,
        Condensate,
        NGL,
        Gas
    }

    /// <summary>
    /// Every plain member has a _Real partner declared after the whole plain list, so each partner
    /// is six higher: Brent 0 pairs with Brent_Real 6, and LightLouisiana 5 pairs with
    /// LightLouisiana_Real 11.
    /// </summary>
    public enum ValuationToolOilReferenceType
    {
        [Jallalin.ZalnoZa.Attributes.Caption("Brent oil price", "")] Brent,
        [Jallalin.ZalnoZa.Attributes.Caption("WTI Cushing oil price", "")] WTICrushing,
        [Jallalin.ZalnoZa.Attributes.Caption("WCS oil price", "")] WCS,
        [Jallalin.ZalnoZa.Attributes.Caption("WTI Midland oil price", "")] WTIMidland,
        [Jallalin.ZalnoZa.Attributes.Caption("Clearbrook oil price", "")] Clearbrook,
        [Jallalin.ZalnoZa.Attributes.Caption("Light Louisiana Sweet oil price", "")] LightLouisiana,
        [Jallalin.ZalnoZa.Attributes.Caption("Brent oil price", "")] Brent_Real,
        WTICrushing_Real,
        WCS_Real,
        WTIMidland_Real,
        Clearbrook_Real,
        LightLouisiana_Real
    }


    /// <summary>
    /// Same layout with two plain members: NorthAmerica 0 pairs with NorthAmerica_Real 2, and RoW 1
    /// pairs with RoW_Real 3.
    /// </summary>
    public enum ValuationToolNglReferenceType
    {
        [Jallalin.ZalnoZa.Attributes.Caption("North America NGL", "")] NorthAmerica,
        [Jallalin.ZalnoZa.Attributes.Caption("RoW", "")] RoW,
        NorthAmerica_Real,
        RoW_Real

    }

    /// <summary>
    /// Nine plain markets come first and then their nine _Real partners, so each partner is nine
    /// higher: LocalMarket 0 pairs with LocalMarket_Real 9, and AECO 8 pairs with AECO_Real 17.
    /// </summary>
    public enum ValuationToolGasMarketType
    {
        [Jallalin.ZalnoZa.Attributes.Caption("Local market", "")] LocalMarket,
        [Jallalin.ZalnoZa.Attributes.Caption("Australia Domestic", "")] AustraliaDomestic,
        [Jallalin.ZalnoZa.Attributes.Caption("East Asia LNG spot", "")] EastAsiaLNGspot,
        [Jallalin.ZalnoZa.Attributes.Caption("China Domestic", "")] ChinaDomestic,
        [Jallalin.ZalnoZa.Attributes.Caption("North America", "")] NorthAmerica,
        [Jallalin.ZalnoZa.Attributes.Caption("Europe continental", "")] EuropeContinental,
        [Jallalin.ZalnoZa.Attributes.Caption("United Kingdom", "")] UnitedKingdom,
        [Jallalin.ZalnoZa.Attributes.Caption("Russia domestic", "")] RussiaDomestic,
        [Jallalin.ZalnoZa.Attributes.Caption("AECO", "")] AECO,
        LocalMarket_Real,
        AustraliaDomestic_Real,
        EastAsiaLNGspot_Real,
        ChinaDomestic_Real,
        NorthAmerica_Real,
        EuropeContinental_Real,
        UnitedKingdom_Real,
        RussiaDomestic_Real,
        AECO_Real
    }

    /// <summary>
    /// Values are explicit and out of declaration order, so converting a number picks a member by
    /// value, not by position: 5 is High and 2 is Low, while 1 and 3 match no member.
    /// </summary>
    public enum ValuationToolScenarioType
    {
        [Jallalin.ZalnoZa.Attributes.Caption("UCube Standard Case", "")] Base = 0,
        [Jallalin.ZalnoZa.Attributes.Caption("UCube High Case", "")] High = 5,
        [Jallalin.ZalnoZa.Attributes.Caption("UCube Low Case", "")] Low = 2,
        [Jallalin.ZalnoZa.Attributes.Caption("UCube Mid Case", "")] Mid = 4,
        [Jallalin.ZalnoZa.Attributes.Caption("UCube Forward Case", "")] Forward = 6,
        [Jallalin.ZalnoZa.Attributes.Caption("My Scenario", "")] Custom = 7
    }

    /// <summary>
    /// Implementers expose a received flag, a 64-bit request id and a DataTable, and take a
    /// DataTable in Proccess; nothing here fixes the order in which Create and Proccess are called.
    /// </summary>
    internal interface IValuationToolPackage
    {
        bool Recieved { get; }

        long RequestId { get; }

        WelleLia.CubeBrowser.Data.DataTable DataTable { get; }

        void Create();

        void Proccess(WelleLia.CubeBrowser.Data.DataTable dataTable);
    }
}
