/*
 * Describes a country with an id, code and asset offset that are fixed at construction.
 */
using System;

namespace Jallalin.ZalnoZa.Gui.ValuationTool;

public class ValuationToolCountry : IEquatable<ValuationToolCountry>
{
  public ValuationToolCountry(uint id, string name, string countryCode, int assetsOffset)
  {
    Id = id;
    Name = name;
    CountryCode = countryCode;
    AssetsOffset = assetsOffset;
  }

  public uint Id { get; }
  public string Name { get; set; }
  public string CountryCode { get; }
  public int AssetsOffset { get; }
  public bool HasAssets { get; set; }
  public double GrossResources { get; set; }

  /// <summary>
  /// Equality uses only Id and Name. CountryCode, AssetsOffset, HasAssets and GrossResources are
  /// ignored, so countries that differ only in those still compare equal.
  /// </summary>
  public bool Equals(ValuationToolCountry other)
  {
    if (other == null)
      return false;

    return Id == other.Id && Name == other.Name;
  }
}
