/*
 * Classifies gas price cube fields by market and by price scenario, matching each field's Id
 * against identifiers held in the ValuationToolItemIDs given at construction. For measure fields,
 * each of nine markets has five scenario ids (Base, Forward, High, Low, Mid) in a nominal set and
 * in a second set that maps to the _Real market types, so eighteen ids lead to each scenario.
 * Member fields carry one id per market and map only to nominal market types. Ids that match
 * nothing fall back to LocalMarket for the market and to Base for the scenario, so a misconfigured
 * id is classified silently instead of failing.
 */
using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.Gui.ValuationTool;

/// <summary>
/// The generic argument fixes ValuationToolGasMarketType as the result type of the getType
/// override.
/// </summary>
public class ValuationToolGasPriceData : ValuationToolPriceData<ValuationToolGasMarketType>
{
  /// <summary>
  /// Supplies every id the lookups compare against. It is set once in the constructor and read on
  /// each call.
  /// </summary>
  private readonly ValuationToolItemIDs _uvtIDs;

  public ValuationToolGasPriceData(ValuationToolItemIDs uvtIDs)
  {
    _uvtIDs = uvtIDs;
  }

  /// <summary>
  /// Maps a measure id to its market by testing nine nominal groups and then nine _Real groups,
  /// with five scenario ids in each group. Groups are tested in order, so an id value shared by two
  /// groups resolves to the earlier group.
  /// </summary>
  private ValuationToolGasMarketType getTypeStatic(MeasureField mf)
  {
    // The scenario within a group has no effect on the market result; getScenarioType decides the
    // scenario separately from the same Id.
    if (mf.Id == _uvtIDs.LocalMarketBaseCase
        || mf.Id == _uvtIDs.LocalMarketForwardCase
        || mf.Id == _uvtIDs.LocalMarketHighCase
        || mf.Id == _uvtIDs.LocalMarketLowCase
        || mf.Id == _uvtIDs.LocalMarketMidCase)
      return ValuationToolGasMarketType.LocalMarket;

    if (mf.Id == _uvtIDs.AustraliaDomesticBaseCase || mf.Id == _uvtIDs.AustraliaDomesticForwardCase || mf.Id == _uvtIDs.AustraliaDomesticHighCase || mf.Id == _uvtIDs.AustraliaDomesticLowCase || mf.Id == _uvtIDs.AustraliaDomesticMidCase)
      return ValuationToolGasMarketType.AustraliaDomestic;

    if (mf.Id == _uvtIDs.EastAsiaLNGspotBaseCase || mf.Id == _uvtIDs.EastAsiaLNGspotForwardCase || mf.Id == _uvtIDs.EastAsiaLNGspotHighCase || mf.Id == _uvtIDs.EastAsiaLNGspotLowCase || mf.Id == _uvtIDs.EastAsiaLNGspotMidCase)
      return ValuationToolGasMarketType.EastAsiaLNGspot;

    if (mf.Id == _uvtIDs.ChinaDomesticBaseCase || mf.Id == _uvtIDs.ChinaDomesticForwardCase || mf.Id == _uvtIDs.ChinaDomesticHighCase || mf.Id == _uvtIDs.ChinaDomesticLowCase || mf.Id == _uvtIDs.ChinaDomesticMidCase)
      return ValuationToolGasMarketType.ChinaDomestic;

    if (mf.Id == _uvtIDs.NorthAmericaBaseCase || mf.Id == _uvtIDs.NorthAmericaForwardCase || mf.Id == _uvtIDs.NorthAmericaHighCase || mf.Id == _uvtIDs.NorthAmericaLowCase || mf.Id == _uvtIDs.NorthAmericaMidCase)
      return ValuationToolGasMarketType.NorthAmerica;

    if (mf.Id == _uvtIDs.EuropeContinentalBaseCase || mf.Id == _uvtIDs.EuropeContinentalForwardCase || mf.Id == _uvtIDs.EuropeContinentalHighCase || mf.Id == _uvtIDs.EuropeContinentalLowCase || mf.Id == _uvtIDs.EuropeContinentalMidCase)
      return ValuationToolGasMarketType.EuropeContinental;

    if (mf.Id == _uvtIDs.UnitedKingdomBaseCase || mf.Id == _uvtIDs.UnitedKingdomForwardCase || mf.Id == _uvtIDs.UnitedKingdomHighCase || mf.Id == _uvtIDs.UnitedKingdomLowCase || mf.Id == _uvtIDs.UnitedKingdomMidCase)
      return ValuationToolGasMarketType.UnitedKingdom;

    if (mf.Id == _uvtIDs.RussiaDomesticBaseCase || mf.Id == _uvtIDs.RussiaDomesticForwardCase || mf.Id == _uvtIDs.RussiaDomesticHighCase || mf.Id == _uvtIDs.RussiaDomesticLowCase || mf.Id == _uvtIDs.RussiaDomesticMidCase)
      return ValuationToolGasMarketType.RussiaDomestic;

    if (mf.Id == _uvtIDs.AECOBaseCase || mf.Id == _uvtIDs.AECOForwardCase || mf.Id == _uvtIDs.AECOHighCase || mf.Id == _uvtIDs.AECOLowCase || mf.Id == _uvtIDs.AECOMidCase)
      return ValuationToolGasMarketType.AECO;

    // These are the same markets with the second id set, and they return the _Real market types so
    // nominal and real series stay apart. For example, an Id equal to ChinaDomesticHighCaseReal
    // misses all nine nominal groups and the first three real groups, then returns
    // ChinaDomestic_Real; getScenarioType gives High for that same field.
    if (mf.Id == _uvtIDs.LocalMarketBaseCaseReal || mf.Id == _uvtIDs.LocalMarketForwardCaseReal || mf.Id == _uvtIDs.LocalMarketHighCaseReal || mf.Id == _uvtIDs.LocalMarketLowCaseReal || mf.Id == _uvtIDs.LocalMarketMidCaseReal)
        return ValuationToolGasMarketType.LocalMarket_Real;

    if (mf.Id == _uvtIDs.AustraliaDomesticBaseCaseReal || mf.Id == _uvtIDs.AustraliaDomesticForwardCaseReal || mf.Id == _uvtIDs.AustraliaDomesticHighCaseReal || mf.Id == _uvtIDs.AustraliaDomesticLowCaseReal || mf.Id == _uvtIDs.AustraliaDomesticMidCaseReal)
        return ValuationToolGasMarketType.AustraliaDomestic_Real;

    if (mf.Id == _uvtIDs.EastAsiaLNGspotBaseCaseReal || mf.Id == _uvtIDs.EastAsiaLNGspotForwardCaseReal || mf.Id == _uvtIDs.EastAsiaLNGspotHighCaseReal || mf.Id == _uvtIDs.EastAsiaLNGspotLowCaseReal || mf.Id == _uvtIDs.EastAsiaLNGspotMidCaseReal)
        return ValuationToolGasMarketType.EastAsiaLNGspot_Real;

    if (mf.Id == _uvtIDs.ChinaDomesticBaseCaseReal || mf.Id == _uvtIDs.ChinaDomesticForwardCaseReal || mf.Id == _uvtIDs.ChinaDomesticHighCaseReal || mf.Id == _uvtIDs.ChinaDomesticLowCaseReal || mf.Id == _uvtIDs.ChinaDomesticMidCaseReal)
        return ValuationToolGasMarketType.ChinaDomestic_Real;

    if (mf.Id == _uvtIDs.NorthAmericaBaseCaseReal || mf.Id == _uvtIDs.NorthAmericaForwardCaseReal || mf.Id == _uvtIDs.NorthAmericaHighCaseReal || mf.Id == _uvtIDs.NorthAmericaLowCaseReal || mf.Id == _uvtIDs.NorthAmericaMidCaseReal)
        return ValuationToolGasMarketType.NorthAmerica_Real;

    if (mf.Id == _uvtIDs.EuropeContinentalBaseCaseReal || mf.Id == _uvtIDs.EuropeContinentalForwardCaseReal || mf.Id == _uvtIDs.EuropeContinentalHighCaseReal || mf.Id == _uvtIDs.EuropeContinentalLowCaseReal || mf.Id == _uvtIDs.EuropeContinentalMidCaseReal)
        return ValuationToolGasMarketType.EuropeContinental_Real;

    if (mf.Id == _uvtIDs.UnitedKingdomBaseCaseReal || mf.Id == _uvtIDs.UnitedKingdomForwardCaseReal || mf.Id == _uvtIDs.UnitedKingdomHighCaseReal || mf.Id == _uvtIDs.UnitedKingdomLowCaseReal || mf.Id == _uvtIDs.UnitedKingdomMidCaseReal)
        return ValuationToolGasMarketType.UnitedKingdom_Real;

    if (mf.Id == _uvtIDs.RussiaDomesticBaseCaseReal || mf.Id == _uvtIDs.RussiaDomesticForwardCaseReal || mf.Id == _uvtIDs.RussiaDomesticHighCaseReal || mf.Id == _uvtIDs.RussiaDomesticLowCaseReal || mf.Id == _uvtIDs.RussiaDomesticMidCaseReal)
        return ValuationToolGasMarketType.RussiaDomestic_Real;

    if (mf.Id == _uvtIDs.AECOBaseCaseReal || mf.Id == _uvtIDs.AECOForwardCaseReal || mf.Id == _uvtIDs.AECOHighCaseReal || mf.Id == _uvtIDs.AECOLowCaseReal || mf.Id == _uvtIDs.AECOMidCaseReal)
        return ValuationToolGasMarketType.AECO_Real;

    // An id found in no group is reported as nominal LocalMarket, which cannot be told apart from
    // a genuine LocalMarket match.
    return ValuationToolGasMarketType.LocalMarket;
  }

  /// <summary>
  /// This overload is chosen for measure fields and forwards to the measure-id table.
  /// </summary>
  private ValuationToolGasMarketType getType(MeasureField mf)
  {
    return getTypeStatic(mf);
  }

  /// <summary>
  /// This overload is chosen for member fields. Because the parameter's static type is MemberField,
  /// the call binds to the member-id lookup below.
  /// </summary>
  private ValuationToolGasMarketType getType(MemberField mf)
  {
    return getTypeStatic(mf);
  }

  /// <summary>
  /// Maps a member id to a market using one id per market rather than one per scenario. It returns
  /// nominal types only, so a member field never yields a _Real market.
  /// </summary>
  private ValuationToolGasMarketType getTypeStatic(MemberField mf)
  {
    // Here EastAsiaLng is tested before LocalMarket, unlike the order in the measure lookup. The
    // order only matters if both ids hold the same value.
    if (mf.Id == _uvtIDs.EastAsiaLng)
      return ValuationToolGasMarketType.EastAsiaLNGspot;

    if (mf.Id == _uvtIDs.LocalMarket)
      return ValuationToolGasMarketType.LocalMarket;

    if (mf.Id == _uvtIDs.AustraliaDomestic)
      return ValuationToolGasMarketType.AustraliaDomestic;

    if (mf.Id == _uvtIDs.ChinaDomestic)
      return ValuationToolGasMarketType.ChinaDomestic;

    if (mf.Id == _uvtIDs.NorthAmerica)
      return ValuationToolGasMarketType.NorthAmerica;

    if (mf.Id == _uvtIDs.EuropeContinental)
      return ValuationToolGasMarketType.EuropeContinental;

    if (mf.Id == _uvtIDs.UnitedKingdom)
      return ValuationToolGasMarketType.UnitedKingdom;

    if (mf.Id == _uvtIDs.RussiaDomestic)
      return ValuationToolGasMarketType.RussiaDomestic;

    if (mf.Id == _uvtIDs.AECO)
      return ValuationToolGasMarketType.AECO;

    // Unmatched member ids also fall back to LocalMarket.
    return ValuationToolGasMarketType.LocalMarket;
  }

  /// <summary>
  /// Overrides the base class hook. It dispatches on the field's runtime type so that each kind of
  /// field is looked up in its own id table.
  /// </summary>
  protected override ValuationToolGasMarketType getType(CubeField cf)
  {
    if (cf is MeasureField mf)
      return getType(mf);

    if (cf is MemberField mmf)
      return getType(mmf);

    // A field that is neither a MeasureField nor a MemberField yields AustraliaDomestic, not the
    // LocalMarket fallback used for unmatched ids.
    return ValuationToolGasMarketType.AustraliaDomestic;
  }

  /// <summary>
  /// Public form of the same dispatch. It returns the same results as getType, including the
  /// AustraliaDomestic fallback for other field kinds.
  /// </summary>
  public ValuationToolGasMarketType GetType(CubeField cf)
  {
    if (cf is MeasureField mf)
      return getTypeStatic(mf);

    if (cf is MemberField mmf)
      return getTypeStatic(mmf);

    return ValuationToolGasMarketType.AustraliaDomestic;
  }

  /// <summary>
  /// Looks up the scenario from Id alone, whatever the field kind. It checks Base, High, Low, Mid
  /// and Forward in that order; each group holds that scenario's nine nominal and nine real ids.
  /// Member-field ids are not in these lists, so a member field gets Base unless its id happens to
  /// equal a listed one.
  /// </summary>
  protected override ValuationToolScenarioType getScenarioType(CubeField cf)
  {
    if (cf.Id == _uvtIDs.LocalMarketBaseCase
        || cf.Id == _uvtIDs.AustraliaDomesticBaseCase
        || cf.Id == _uvtIDs.EastAsiaLNGspotBaseCase
        || cf.Id == _uvtIDs.ChinaDomesticBaseCase
        || cf.Id == _uvtIDs.NorthAmericaBaseCase
        || cf.Id == _uvtIDs.EuropeContinentalBaseCase
        || cf.Id == _uvtIDs.UnitedKingdomBaseCase
        || cf.Id == _uvtIDs.RussiaDomesticBaseCase
        || cf.Id == _uvtIDs.AECOBaseCase
        || cf.Id == _uvtIDs.LocalMarketBaseCaseReal
        || cf.Id == _uvtIDs.AustraliaDomesticBaseCaseReal
        || cf.Id == _uvtIDs.EastAsiaLNGspotBaseCaseReal
        || cf.Id == _uvtIDs.ChinaDomesticBaseCaseReal
        || cf.Id == _uvtIDs.NorthAmericaBaseCaseReal
        || cf.Id == _uvtIDs.EuropeContinentalBaseCaseReal
        || cf.Id == _uvtIDs.UnitedKingdomBaseCaseReal
        || cf.Id == _uvtIDs.RussiaDomesticBaseCaseReal
        || cf.Id == _uvtIDs.AECOBaseCaseReal)
      return ValuationToolScenarioType.Base;
    // High is reached only after all eighteen Base ids have failed to match.
    if (cf.Id == _uvtIDs.LocalMarketHighCase
        || cf.Id == _uvtIDs.AustraliaDomesticHighCase
        || cf.Id == _uvtIDs.EastAsiaLNGspotHighCase
        || cf.Id == _uvtIDs.ChinaDomesticHighCase
        || cf.Id == _uvtIDs.NorthAmericaHighCase
        || cf.Id == _uvtIDs.EuropeContinentalHighCase
        || cf.Id == _uvtIDs.UnitedKingdomHighCase
        || cf.Id == _uvtIDs.RussiaDomesticHighCase
        || cf.Id == _uvtIDs.AECOHighCase
        || cf.Id == _uvtIDs.LocalMarketHighCaseReal
        || cf.Id == _uvtIDs.AustraliaDomesticHighCaseReal
        || cf.Id == _uvtIDs.EastAsiaLNGspotHighCaseReal
        || cf.Id == _uvtIDs.ChinaDomesticHighCaseReal
        || cf.Id == _uvtIDs.NorthAmericaHighCaseReal
        || cf.Id == _uvtIDs.EuropeContinentalHighCaseReal
        || cf.Id == _uvtIDs.UnitedKingdomHighCaseReal
        || cf.Id == _uvtIDs.RussiaDomesticHighCaseReal
        || cf.Id == _uvtIDs.AECOHighCaseReal)
      return ValuationToolScenarioType.High;
    // Low is tested after Base and High, so an id value that also appears in either of those
    // groups returns that earlier scenario.
    if (cf.Id == _uvtIDs.LocalMarketLowCase
        || cf.Id == _uvtIDs.AustraliaDomesticLowCase
        || cf.Id == _uvtIDs.EastAsiaLNGspotLowCase
        || cf.Id == _uvtIDs.ChinaDomesticLowCase
        || cf.Id == _uvtIDs.NorthAmericaLowCase
        || cf.Id == _uvtIDs.EuropeContinentalLowCase
        || cf.Id == _uvtIDs.UnitedKingdomLowCase
        || cf.Id == _uvtIDs.RussiaDomesticLowCase
        || cf.Id == _uvtIDs.AECOLowCase
        || cf.Id == _uvtIDs.LocalMarketLowCaseReal
        || cf.Id == _uvtIDs.AustraliaDomesticLowCaseReal
        || cf.Id == _uvtIDs.EastAsiaLNGspotLowCaseReal
        || cf.Id == _uvtIDs.ChinaDomesticLowCaseReal
        || cf.Id == _uvtIDs.NorthAmericaLowCaseReal
        || cf.Id == _uvtIDs.EuropeContinentalLowCaseReal
        || cf.Id == _uvtIDs.UnitedKingdomLowCaseReal
        || cf.Id == _uvtIDs.RussiaDomesticLowCaseReal
        || cf.Id == _uvtIDs.AECOLowCaseReal)
      return ValuationToolScenarioType.Low;
    // Mid is checked fourth and uses the same nine markets in both id sets.
    if (cf.Id == _uvtIDs.LocalMarketMidCase
        || cf.Id == _uvtIDs.AustraliaDomesticMidCase
        || cf.Id == _uvtIDs.EastAsiaLNGspotMidCase
        || cf.Id == _uvtIDs.ChinaDomesticMidCase
        || cf.Id == _uvtIDs.NorthAmericaMidCase
        || cf.Id == _uvtIDs.EuropeContinentalMidCase
        || cf.Id == _uvtIDs.UnitedKingdomMidCase
        || cf.Id == _uvtIDs.RussiaDomesticMidCase
        || cf.Id == _uvtIDs.AECOMidCase
        || cf.Id == _uvtIDs.LocalMarketMidCaseReal
        || cf.Id == _uvtIDs.AustraliaDomesticMidCaseReal
        || cf.Id == _uvtIDs.EastAsiaLNGspotMidCaseReal
        || cf.Id == _uvtIDs.ChinaDomesticMidCaseReal
        || cf.Id == _uvtIDs.NorthAmericaMidCaseReal
        || cf.Id == _uvtIDs.EuropeContinentalMidCaseReal
        || cf.Id == _uvtIDs.UnitedKingdomMidCaseReal
        || cf.Id == _uvtIDs.RussiaDomesticMidCaseReal
        || cf.Id == _uvtIDs.AECOMidCaseReal)
      return ValuationToolScenarioType.Mid;
    // Forward ids are tested last, so one that also appears in an earlier group would never yield
    // Forward.
    if (cf.Id == _uvtIDs.LocalMarketForwardCase
        || cf.Id == _uvtIDs.AustraliaDomesticForwardCase
        || cf.Id == _uvtIDs.EastAsiaLNGspotForwardCase
        || cf.Id == _uvtIDs.ChinaDomesticForwardCase
        || cf.Id == _uvtIDs.NorthAmericaForwardCase
        || cf.Id == _uvtIDs.EuropeContinentalForwardCase
        || cf.Id == _uvtIDs.UnitedKingdomForwardCase
        || cf.Id == _uvtIDs.RussiaDomesticForwardCase
        || cf.Id == _uvtIDs.AECOForwardCase
        || cf.Id == _uvtIDs.LocalMarketForwardCaseReal
        || cf.Id == _uvtIDs.AustraliaDomesticForwardCaseReal
        || cf.Id == _uvtIDs.EastAsiaLNGspotForwardCaseReal
        || cf.Id == _uvtIDs.ChinaDomesticForwardCaseReal
        || cf.Id == _uvtIDs.NorthAmericaForwardCaseReal
        || cf.Id == _uvtIDs.EuropeContinentalForwardCaseReal
        || cf.Id == _uvtIDs.UnitedKingdomForwardCaseReal
        || cf.Id == _uvtIDs.RussiaDomesticForwardCaseReal
        || cf.Id == _uvtIDs.AECOForwardCaseReal
        )
      return ValuationToolScenarioType.Forward;
    // Unmatched ids, member-field ids among them, default to Base, so this result alone cannot
    // tell a true Base series from an unknown field.
    return ValuationToolScenarioType.Base;
  }
}
