/*
 * Defines plain data holders for the valuation tool: a read-only company record with an id, name
 * and value, and a mutable set of descriptive, price-reference and decline attributes for one
 * asset. Only two members compute anything: NglPriceReference follows Continent, and Shale follows
 * ShaleAcreage.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool;

/// <summary>
/// Read-only after construction. Being a struct, it is copied on assignment, so two holders never
/// share one instance.
/// </summary>
public struct ValuationToolCompany
{
  public ValuationToolCompany(uint id, string name, float value)
  {
    ID = id;
    Name = name;
    Value = value;
  }

  public uint ID { get; }
  public string Name { get; }
  public float Value { get; }
}

public class ValuationToolAssetInfo
{
  public float IP24;

  public string Province { get; set; }
  public string Country { get; set; }
  public string Continent { get; set; }
  public string Operator { get; set; }
  public string FacilityCategory { get; set; }
  public float WaterDepth { get; set; }
  public int DiscoveryYear { get; set; }
  public int ApprovalYear { get; set; }
  public int StartUpYear { get; set; }
  public string LifeCycleCategory { get; set; }
  public ValuationToolGasMarketType GasMarket { get; set; }
  public ValuationToolOilReferenceType OilPriceReference { get; set; }

    public ValuationToolNglReferenceType NglPriceReference
  {
    get
    {
      // This is an exact, case-sensitive match. Only the literal "America N" selects NorthAmerica;
      // any other text, null included, gives RoW.
      if (Continent == "America N")
        return ValuationToolNglReferenceType.NorthAmerica;

      return ValuationToolNglReferenceType.RoW;
    }
  }

  public string TaxModelID { get; set; }
  public string FieldType { get; set; }
  public float  API { get; set; }
  public float  NOCShare { get; set; }

  public int    CrudeYear      { get; set; }
  public int    CondensateYear { get; set; }
  public int    NglYear        { get; set; }
  public int    GasYear        { get; set; }
  public float  CrudeEpb       { get; set; }
  public float  CondensateEpb  { get; set; }
  public float  Nglepb         { get; set; }
  public float  GasEpb         { get; set; }
  /// <summary>
  /// Derived, not stored. Any positive acreage marks the asset as shale, while zero, negative or
  /// NaN acreage gives false.
  /// </summary>
  public bool   Shale          => ShaleAcreage > 0;

  public string HostAssetReID { get; set; }
  public string HostAssetName { get; set; }
  public string AssetShortName { get; set; }
  public string REID { get; set; }
  public string ContractExpiryDate { get; set; }
  public string HubRole { get; set; }
  public string SupplySegmentGroup { get; set; }
  public float TerminalDecline { get; set; }
  public int WellSpacing { get; set; }
  public float ShaleAcreage { get; set; }
  public float BEPOil { get; set; }
  public float BEPGas { get; set; }
  public float InitialDecline { get; set; } // Unconventional dimensions for decline
  public float HyperbolicFactor { get; set; }// Unconventional dimensions for decline

}
