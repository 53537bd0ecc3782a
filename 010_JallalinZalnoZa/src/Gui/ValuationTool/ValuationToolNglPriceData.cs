/*
 * Specialises the scenario price store for Ngl prices, where every field maps to the single RoW
 * reference and only the scenario varies.
 */
using Jallalin.ZalnoZa.Datastructure;


namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolNglPriceData : ValuationToolPriceData<ValuationToolNglReferenceType>
    {
        readonly ValuationToolItemIDs _uvtIDs;

        public ValuationToolNglPriceData(ValuationToolItemIDs uvtIDs)
        {
            _uvtIDs = uvtIDs;
        }

        protected override ValuationToolNglReferenceType getType(CubeField cf)
        {
            // The field is ignored, so all strips for one scenario land under RoW, and
            // AddPriceStrip keeps only the first of them.
            return ValuationToolNglReferenceType.RoW;
        }

        protected override ValuationToolScenarioType getScenarioType(CubeField cf)
        {
            // Nominal and Real per-barrel economics ids of the same case give the same scenario,
            // so a Real strip and a nominal strip compete for one slot.
            if (cf.Id == _uvtIDs.EconomicsPrBblBaseCase || cf.Id == _uvtIDs.EconomicsPrBblBaseCaseReal)
                return ValuationToolScenarioType.Base;
            else if (cf.Id == _uvtIDs.EconomicsPrBblHighCase || cf.Id == _uvtIDs.EconomicsPrBblHighCaseReal)
                return ValuationToolScenarioType.High;
            else if (cf.Id == _uvtIDs.EconomicsPrBblLowCase || cf.Id == _uvtIDs.EconomicsPrBblLowCaseReal)
                return ValuationToolScenarioType.Low;
            else if (cf.Id == _uvtIDs.EconomicsPrBblMidCase || cf.Id == _uvtIDs.EconomicsPrBblMidCaseReal)
                return ValuationToolScenarioType.Mid;
            else if (cf.Id == _uvtIDs.EconomicsPrBblForwardCase || cf.Id == _uvtIDs.EconomicsPrBblForwardCaseReal)
                return ValuationToolScenarioType.Forward;

            // Any id matching none of the ten above is treated as Base.
            return ValuationToolScenarioType.Base;
        }
    }
}
