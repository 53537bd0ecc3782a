/*
 * Holds owners keyed by company id and a separately assigned ownership total, which is not
 * computed here from the dictionary.
 */
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.ValuationTool;

public class ValuationToolAssetParticipation
{
  public float SumOwnership { get; set; }
  public Dictionary<uint, ValuationToolCompany> Ownership { get; set; }

  public ValuationToolAssetParticipation()
  {
    Ownership = new Dictionary<uint, ValuationToolCompany>();
  }
}
