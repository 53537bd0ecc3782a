/*
 * Error codes grouped by numeric band: 0 to 3 for general failures, 10 and 11 for reading, then
 * 20, 30, 40 and 50 for loading, processing, uploading and writing, 100 to 119 for input-data
 * checks and 200 to 218 for output checks. Members without explicit values count up from the last
 * explicit one, so a check added at the end of a band takes the next number in that band.
 */
namespace DalbeRa
{
    public enum ErrorType
    {
        FatalError = 0,
        IndexOutOfRange,
        NaN,
        DivisionByZero,

        Reading = 10,
        SQLsproc,

        LoadingAsset = 20,
        Processing = 30,

        UploadingAsset = 40,

        Writing = 50,

        Input_OrgvsRem = 100,
        Input_ProdBeforeStartYear,
        Input_ProdAfterAbanonmentYear,
        Input_Lifecycle,
        Input_NegativeProd,
        Input_OwnershipParticipation,
        Input_OperatorToOwnership,
        Input_ProdPeaks,
        Input_PlateauAtStartYear,
        Input_Capex,
        Input_Opex,
        Input_SEC,
        Input_LowProduction,
        Input_Plateau,
        Input_OrgVsCum,
        Input_ProdValley,
        Input_ProdGrowth,
        Input_FullResCHeck,
        Input_NGLvsGas,
        Input_EcoBeforeAwardYear,

        Output_LowProduction = 200,
        Output_NegativeFCFTails,
        Output_Breakeven,
        Ouptut_RevenueBeforeStartYear,
        Output_OrgVsRem,
        Output_Lifetime,
        Output_Plateau,
        Output_CapexAfterAbandonment,
        Output_NCVinSanctioned,
        Output_ProdPeaks,
        Output_RevPeaks,
        Output_ProdOutputVsInput,
        Output_RevOutputVsInput,
        Output_ReservesOutputVsInput,
        Output_ProdMissing,
        Output_ProdValley,
        Output_ProdGrowth,
        Output_PlateauHigh,
        Output_FlaredNoProd
    }
}
