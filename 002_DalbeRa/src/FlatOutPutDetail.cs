/*
 * Keys for a flat set of output values: timings of processing stages, plus price, valuation, tax,
 * production and cost figures. The 78 members use the codes 1 through 78 once each and are grouped
 * by name rather than by number. None holds 0, so a default-initialised value matches no key.
 */
namespace DalbeRa
{
    public enum FlatOutPutDetail
    {
        /// <summary>
        /// Members whose names start with time take codes 1 to 8, 16 and 28 to 35, scattered
        /// through that range.
        /// </summary>
        timeTotalProcess = 1,
        timeDataInitializationProcess = 2,
        timeProdudctionProcess = 3,
        timeEconomicsProcess = 4,
        timeTaxFinanceProcess = 5,
        timeReservesProcess = 6,
        timeValuationProcess = 7,
        timeBreakevenProcess = 8,
        timeWriteOut = 16,
        timePriceProcess = 28,
        timeNPVoptionValue = 35,
        timeRoyalty = 29,
        timeDepreciation = 30,
        timeTax = 31,
        timePOShare = 32,
        timeFCF = 33,
        TimeDummytest = 34,
        breakevenPrice = 9,
        priceDiscountGas = 10,
        priceDiscountOil = 11,
        BaseBreakevenPrice = 12,
        WedgeBreakevenPrice = 13,
        FullCycleBreakevenPrice = 14,
        HalfCycleBreakevenPrice = 15,
        /// <summary>
        /// CurrentNPV_Depr (77) and PaybackYears (78) hold the two highest codes, though they sit
        /// mid-list beside related metrics.
        /// </summary>
        CurrentNPV_FCF = 36,
        CurrentNPV_Depr = 77,
        Commerciality = 37,
        IRR = 39,
        OptionValue = 20,
        PaybackYears = 78,
        RoyaltyCumulative = 40,
        TaxCumulative = 42,
        GovTakeCumulative = 43,
        EffectiveRoyaltyCumulative = 61,
        Lifting = 62,
        SavingsIndex = 63,
        NorwayIndex = 64,
        RoyaltyDiscount = 65,
        TaxDiscount = 66,
        GovTakeDiscount = 67,
        EffectiveRoyaltyDiscount = 68,
        GasField = 17,
        Sanctioned = 38,
        Maxplateau = 18,
        StartYear = 22,
        StartYearGas = 23,
        StartYearCond = 24,
        MaxProduction = 25,
        MaxProductionGas = 26,
        MaxProductionCond = 27,
        /// <summary>
        /// RecoverableResources (19) and RecoverableCond (21) leave 20 to OptionValue, so nearby
        /// names do not imply nearby codes.
        /// </summary>
        RecoverableResources = 19,
        RecoverableCond = 21,
        EUR = 41,
        FlowResistance = 74,
        ProductionIndex = 75,
        FixedOpex = 44,
        AdjustedFixedOpex = 45,
        OpexperBarrel = 46,
        LeaseOpex = 47,
        AbandonmentCost = 48,
        OpexTariff = 49,
        CapexperBarrel = 50,
        platCapexPerBarrel = 51,
        SumofDevelopmentCost = 52,
        SumofPlatformCost = 53,
        PreDrilling = 54,
        DrillCapexPerYear = 55,
        incCostbbl = 56,
        nrDevelopmentYears = 57,
        AvgProduction = 58,
        DeclineRate = 59,
        CumAtendofPlateau = 60,
        PlateauStartYear = 72,
        PlateauEndYear = 73,
        CurrentLifeCycle = 76,
        NrPumps = 69,
        InstallationCost = 70,
        EquipmentCost = 71
    }
}
