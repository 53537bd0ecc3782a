/*
 * Forty-seven variable factor keys coded 1 to 47 once each, covering opex splits, prices, capex,
 * NGL shares, water and local content; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum varFactor
    {
        OpexSplit_SGA = 1,
        OpexSplit_Transportation = 2,
        OpexSplit_Tax = 3,
        OpexSplit_Production = 4,
        PriceOil = 5,
        PriceGas = 6,
        PriceCondensate = 7,
        PriceNGL = 8,
        OpexFactor = 9,
        CapexFactor = 10,
        ModificationCost = 11,
        WellCapex = 12,
        OilPriceTransport = 13,
        OpexTariff = 14,
        TransportTariffLiquid = 15,
        TransportTariffGas = 16,
        WellCost_perboeReserves = 17,
        SGA_perbbl = 18,
        OpexProductionFactor = 19,
        /// <summary>
        /// RigWellCapexSplit holds 29 yet sits between 19 and 20, so list order does not follow the
        /// codes.
        /// </summary>
        RigWellCapexSplit = 29,
        /// <summary>
        /// Each NGL share sits four codes below its matching price, e.g. NGLEthaneShare is 20 and
        /// PriceEthane is 24.
        /// </summary>
        NGLEthaneShare = 20,
        NGLPropaneShare = 21,
        NGLButaneShare = 22,
        NGLPentaneShare = 23,
        PriceEthane = 24,
        PricePropane = 25,
        PriceButane = 26,
        PricePentane = 27,
        WaterCutVsCumProd= 28,
        InjectedWaterPerWell = 30,
        InjectedWaterPerBoe = 31,
        WaterRecyclingRate = 32,
        WaterRecoveryRate = 33,
        /// <summary>
        /// The thirteen LocalContent members take codes 34 through 46 in order.
        /// </summary>
        LocalContentSubseaBrownfieldCapex = 34,
        LocalContentExplorationCapex = 35,
        LocalContentSGAOpex = 36,
        LocalContentVariableOpex = 37,
        LocalContentFixedOpex = 38,
        LocalContentLeaseOpex = 39,
        LocalContentAbandonmentCost = 40,
        LocalContentOtherWellCapex = 41,
        LocalContentRigWellCapex = 42,
        LocalContentModificationCapex = 43,
        LocalContentDevelopmentCapex = 44,
        LocalContentConceptStudiesCapex = 45,
        LocalContentFEEDCapex = 46,
        LiquidsDeclineRate = 47
    }
}
