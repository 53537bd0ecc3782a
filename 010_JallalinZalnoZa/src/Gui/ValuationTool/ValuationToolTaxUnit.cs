/*
 * Describes a tax unit, builds a sheet name from its Name, and counts two units as equal when Name
 * and MainAsset match, whatever their IDs.
 */
using System;
using System.Text.RegularExpressions;

namespace Jallalin.ZalnoZa.Gui.ValuationTool;

public class ValuationToolTaxUnit : IEquatable<ValuationToolTaxUnit>
{
  public ValuationToolTaxUnit(uint id, string name, string mainAsset)
  {
    ID = id;
    Name = name;
    MainAsset = mainAsset;
  }

  public uint ID { get; set; }
  public string Name { get; set; }

  private string _sheetName;
  public string SheetName
  {
    get
    {
      // The sheet name is built once and cached. Truncating to 28 characters and adding "TU_"
      // gives at most 31 characters, and each of / \ : * ? | < > " is replaced by %. Later changes
      // to Name do not show, and a null Name throws here.
      if (string.IsNullOrEmpty(_sheetName))
      {
        var sName = Name.Length > 28 ? Name.Substring(0, 28) : Name;
        sName = Regex.Replace(sName, "[/\\\\:*?|<>\"]", "%");
        _sheetName =  $"TU_{sName}";
      }
      return _sheetName;
    }
  }

  public string MainAsset { get; set; }
  public bool HasAssets { get; set; }

  public bool Equals(ValuationToolTaxUnit other)
  {
    return other != null
           && string.Equals(Name, other.Name)
           && string.Equals(MainAsset, other.MainAsset);
  }
}
