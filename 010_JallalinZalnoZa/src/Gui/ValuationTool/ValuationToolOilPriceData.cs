/*
 * Maps oil price cube fields to an oil reference type and a price scenario, so the generic price
 * store can file each price strip under the right pair. Scenario measures carry both pieces: each
 * id belongs to one reference, nominal or Real, and to one of five cases. Plain reference members
 * carry only the reference. Every lookup compares the field's Id with ids held by
 * ValuationToolItemIDs and falls back to Brent for the reference, or Base for the scenario, when
 * nothing matches. AssetInfoQuery uses the public GetType on row members, and AddPriceStrip in the
 * base class uses the protected overrides.
 */
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public class ValuationToolOilPriceData : ValuationToolPriceData<ValuationToolOilReferenceType>
    {
        /// <summary>
        /// Source of every id compared below; set once in the constructor.
        /// </summary>
        readonly ValuationToolItemIDs _uvtIDs;

        public ValuationToolOilPriceData(ValuationToolItemIDs uvtIDs)
        {
            _uvtIDs = uvtIDs;
        }

        /// <summary>
        /// Handles scenario measures: the Base, Forward, High, Low and Mid ids of a reference all
        /// map to that reference, and the Real variants map to the separate _Real values. The
        /// checks run in order and return at the first hit, so if two groups shared an id, the
        /// earlier group would win.
        /// </summary>
        ValuationToolOilReferenceType getTypeStatic(MeasureField mf)
        {
            if (mf.Id == _uvtIDs.BrentOilPriceBaseCase  ||
                mf.Id == _uvtIDs.BrentOilPriceForwardCase ||
                mf.Id == _uvtIDs.BrentOilPriceHighCase ||
                mf.Id == _uvtIDs.BrentOilPriceLowCase ||
                mf.Id == _uvtIDs.BrentOilPriceMidCase)
                return ValuationToolOilReferenceType.Brent;

            if (mf.Id == _uvtIDs.ClearbrookOilPriceBaseCase ||
                mf.Id == _uvtIDs.ClearbrookOilPriceForwardCase ||
                mf.Id == _uvtIDs.ClearbrookOilPriceHighCase ||
                mf.Id == _uvtIDs.ClearbrookOilPriceLowCase ||
                mf.Id == _uvtIDs.ClearbrookOilPriceMidCase)
                return ValuationToolOilReferenceType.Clearbrook;

            if (mf.Id == _uvtIDs.LightLouisianaSweetOilPriceBaseCase ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceForwardCase ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceHighCase ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceLowCase ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceMidCase)
                return ValuationToolOilReferenceType.LightLouisiana;

            if (mf.Id == _uvtIDs.WcsOilPriceBaseCase ||
                mf.Id == _uvtIDs.WcsOilPriceForwardCase ||
                mf.Id == _uvtIDs.WcsOilPriceHighCase ||
                mf.Id == _uvtIDs.WcsOilPriceLowCase ||
                mf.Id == _uvtIDs.WcsOilPriceMidCase)
                return ValuationToolOilReferenceType.WCS;

            if (mf.Id == _uvtIDs.WtiCushingOilPriceBaseCase ||
                mf.Id == _uvtIDs.WtiCushingOilPriceForwardCase ||
                mf.Id == _uvtIDs.WtiCushingOilPriceHighCase ||
                mf.Id == _uvtIDs.WtiCushingOilPriceLowCase ||
                mf.Id == _uvtIDs.WtiCushingOilPriceMidCase)
                return ValuationToolOilReferenceType.WTICrushing;

            if (mf.Id == _uvtIDs.WtiMidlandOilPriceBaseCase ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceForwardCase ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceHighCase ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceLowCase ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceMidCase)
                return ValuationToolOilReferenceType.WTIMidland;

            // Real Prices
            if (mf.Id == _uvtIDs.BrentOilPriceBaseCaseReal ||
                mf.Id == _uvtIDs.BrentOilPriceForwardCaseReal ||
                mf.Id == _uvtIDs.BrentOilPriceHighCaseReal ||
                mf.Id == _uvtIDs.BrentOilPriceLowCaseReal ||
                mf.Id == _uvtIDs.BrentOilPriceMidCaseReal)
                return ValuationToolOilReferenceType.Brent_Real;

            if (mf.Id == _uvtIDs.ClearbrookOilPriceBaseCaseReal ||
                mf.Id == _uvtIDs.ClearbrookOilPriceForwardCaseReal ||
                mf.Id == _uvtIDs.ClearbrookOilPriceHighCaseReal ||
                mf.Id == _uvtIDs.ClearbrookOilPriceLowCaseReal ||
                mf.Id == _uvtIDs.ClearbrookOilPriceMidCaseReal)
                return ValuationToolOilReferenceType.Clearbrook_Real;

            if (mf.Id == _uvtIDs.LightLouisianaSweetOilPriceBaseCaseReal ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceForwardCaseReal ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceHighCaseReal ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceLowCaseReal ||
                mf.Id == _uvtIDs.LightLouisianaSweetOilPriceMidCaseReal)
                return ValuationToolOilReferenceType.LightLouisiana_Real;

            if (mf.Id == _uvtIDs.WcsOilPriceBaseCaseReal ||
                mf.Id == _uvtIDs.WcsOilPriceForwardCaseReal ||
                mf.Id == _uvtIDs.WcsOilPriceHighCaseReal ||
                mf.Id == _uvtIDs.WcsOilPriceLowCaseReal ||
                mf.Id == _uvtIDs.WcsOilPriceMidCaseReal)
                return ValuationToolOilReferenceType.WCS_Real;

            if (mf.Id == _uvtIDs.WtiCushingOilPriceBaseCaseReal ||
                mf.Id == _uvtIDs.WtiCushingOilPriceForwardCaseReal ||
                mf.Id == _uvtIDs.WtiCushingOilPriceHighCaseReal ||
                mf.Id == _uvtIDs.WtiCushingOilPriceLowCaseReal ||
                mf.Id == _uvtIDs.WtiCushingOilPriceMidCaseReal)
                return ValuationToolOilReferenceType.WTICrushing_Real;

            if (mf.Id == _uvtIDs.WtiMidlandOilPriceBaseCaseReal ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceForwardCaseReal ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceHighCaseReal ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceLowCaseReal ||
                mf.Id == _uvtIDs.WtiMidlandOilPriceMidCaseReal)
                return ValuationToolOilReferenceType.WTIMidland_Real;

            // An unknown measure id becomes nominal Brent, not an error, so a price strip from an
            // unrecognised measure is stored under Brent.
            return ValuationToolOilReferenceType.Brent;
        }

        /// <summary>
        /// These two overloads are chosen at compile time by the argument's static type, and each
        /// forwards to the lookup for that field kind.
        /// </summary>
        ValuationToolOilReferenceType getType(MeasureField mf)
        {
            return getTypeStatic(mf);
        }

        ValuationToolOilReferenceType getType(MemberField mf)
        {
            return getTypeStatic(mf);
        }

        /// <summary>
        /// Handles plain reference members, such as the oil reference row level in AssetInfoQuery;
        /// they carry no scenario and never map to a _Real value.
        /// </summary>
        ValuationToolOilReferenceType getTypeStatic(MemberField mf)
        {
            if (mf.Id == _uvtIDs.BrentOilPrice)
                return ValuationToolOilReferenceType.Brent;

            if (mf.Id == _uvtIDs.ClearbrookOilPrice)
                return ValuationToolOilReferenceType.Clearbrook;

            if (mf.Id == _uvtIDs.LightLouisianaSweetOilPrice)
                return ValuationToolOilReferenceType.LightLouisiana;

            if (mf.Id == _uvtIDs.WcsOilPrice)
                return ValuationToolOilReferenceType.WCS;

            if (mf.Id == _uvtIDs.WtiCushingOilPrice)
                return ValuationToolOilReferenceType.WTICrushing;

            if (mf.Id == _uvtIDs.WtiMidlandOilPrice)
                return ValuationToolOilReferenceType.WTIMidland;

            return ValuationToolOilReferenceType.Brent;
        }

        /// <summary>
        /// Dispatches on the runtime type of the field; a CubeField that is neither a MeasureField
        /// nor a MemberField yields Brent.
        /// </summary>
        protected override ValuationToolOilReferenceType getType(CubeField cf)
        {
            if (cf is MeasureField)
                return getType((MeasureField)cf);
            else if (cf is MemberField)
                return getType((MemberField)cf);
            return ValuationToolOilReferenceType.Brent;
        }

        /// <summary>
        /// Public counterpart of getType, with the same dispatch and fallback; it overloads, and
        /// does not replace, the parameterless object.GetType. A member whose Id equals
        /// WtiMidlandOilPrice gives WTIMidland.
        /// </summary>
        public ValuationToolOilReferenceType GetType(CubeField cf)
        {
            if (cf is MeasureField)
                return getTypeStatic((MeasureField)cf);
            else if (cf is MemberField)
                return getTypeStatic((MemberField)cf);
            return ValuationToolOilReferenceType.Brent;
        }

        /// <summary>
        /// Only Id is read, so any field kind is accepted, and nominal and Real ids of one case
        /// give the same scenario. A measure whose Id is WcsOilPriceHighCaseReal gets High here and
        /// WCS_Real from getType, so AddPriceStrip(field, strip) files it under High and WCS_Real.
        /// </summary>
        protected override ValuationToolScenarioType getScenarioType(CubeField cf)
        {
            if (cf.Id == _uvtIDs.BrentOilPriceBaseCase ||
                cf.Id == _uvtIDs.ClearbrookOilPriceBaseCase ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceBaseCase ||
                cf.Id == _uvtIDs.WcsOilPriceBaseCase ||
                cf.Id == _uvtIDs.WtiCushingOilPriceBaseCase ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceBaseCase ||
                cf.Id == _uvtIDs.BrentOilPriceBaseCaseReal ||
                cf.Id == _uvtIDs.ClearbrookOilPriceBaseCaseReal ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceBaseCaseReal ||
                cf.Id == _uvtIDs.WcsOilPriceBaseCaseReal ||
                cf.Id == _uvtIDs.WtiCushingOilPriceBaseCaseReal ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceBaseCaseReal)
                return ValuationToolScenarioType.Base;
            else if (cf.Id == _uvtIDs.BrentOilPriceHighCase ||
                cf.Id == _uvtIDs.ClearbrookOilPriceHighCase ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceHighCase ||
                cf.Id == _uvtIDs.WcsOilPriceHighCase ||
                cf.Id == _uvtIDs.WtiCushingOilPriceHighCase ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceHighCase ||
                cf.Id == _uvtIDs.BrentOilPriceHighCaseReal ||
                cf.Id == _uvtIDs.ClearbrookOilPriceHighCaseReal ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceHighCaseReal ||
                cf.Id == _uvtIDs.WcsOilPriceHighCaseReal ||
                cf.Id == _uvtIDs.WtiCushingOilPriceHighCaseReal ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceHighCaseReal)
                return ValuationToolScenarioType.High;
            else if (cf.Id == _uvtIDs.BrentOilPriceForwardCase ||
                cf.Id == _uvtIDs.ClearbrookOilPriceForwardCase ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceForwardCase ||
                cf.Id == _uvtIDs.WcsOilPriceForwardCase ||
                cf.Id == _uvtIDs.WtiCushingOilPriceForwardCase ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceForwardCase ||
                cf.Id == _uvtIDs.BrentOilPriceForwardCaseReal ||
                cf.Id == _uvtIDs.ClearbrookOilPriceForwardCaseReal ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceForwardCaseReal ||
                cf.Id == _uvtIDs.WcsOilPriceForwardCaseReal ||
                cf.Id == _uvtIDs.WtiCushingOilPriceForwardCaseReal ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceForwardCaseReal)
                return ValuationToolScenarioType.Forward;
            else if (cf.Id == _uvtIDs.BrentOilPriceMidCase ||
                cf.Id == _uvtIDs.ClearbrookOilPriceMidCase ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceMidCase ||
                cf.Id == _uvtIDs.WcsOilPriceMidCase ||
                cf.Id == _uvtIDs.WtiCushingOilPriceMidCase ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceMidCase ||
                cf.Id == _uvtIDs.BrentOilPriceMidCaseReal ||
                cf.Id == _uvtIDs.ClearbrookOilPriceMidCaseReal ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceMidCaseReal ||
                cf.Id == _uvtIDs.WcsOilPriceMidCaseReal ||
                cf.Id == _uvtIDs.WtiCushingOilPriceMidCaseReal ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceMidCaseReal)
                return ValuationToolScenarioType.Mid;
            else if (cf.Id == _uvtIDs.BrentOilPriceLowCase ||
                cf.Id == _uvtIDs.ClearbrookOilPriceLowCase ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceLowCase ||
                cf.Id == _uvtIDs.WcsOilPriceLowCase ||
                cf.Id == _uvtIDs.WtiCushingOilPriceLowCase ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceLowCase ||
                cf.Id == _uvtIDs.BrentOilPriceLowCaseReal ||
                cf.Id == _uvtIDs.ClearbrookOilPriceLowCaseReal ||
                cf.Id == _uvtIDs.LightLouisianaSweetOilPriceLowCaseReal ||
                cf.Id == _uvtIDs.WcsOilPriceLowCaseReal ||
                cf.Id == _uvtIDs.WtiCushingOilPriceLowCaseReal ||
                cf.Id == _uvtIDs.WtiMidlandOilPriceLowCaseReal)
                return ValuationToolScenarioType.Low;

            // Plain reference members such as BrentOilPrice match none of the lists and end here
            // as Base, as do unknown ids.
            return ValuationToolScenarioType.Base;
        }
    }
}
