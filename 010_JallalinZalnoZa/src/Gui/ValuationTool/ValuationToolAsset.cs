/*
 * Holds one asset row for the valuation tool and raises PropertyChanged when ShortName,
 * CountryName, Duplicate or TaxUnitName change to a different value, so bound views can refresh.
 * The remaining properties are plain and raise nothing. The constructor assigns the notifying
 * properties through their setters, but no handler can be attached that early, so construction
 * fires no events.
 */
using System.ComponentModel;
using WelleLia.CubeBrowser.Annotations;

namespace Jallalin.ZalnoZa.Gui.ValuationTool;

public class ValuationToolAsset : INotifyPropertyChanged
{
  private string _countryName;
  private bool   _duplicate;
  private string _shortName;
  private string _taxUnitName;

  public ValuationToolAsset(int id, string reId, string name, string shortName, string countryCode,
                            string countryName, string taxUnitName)
  {
    Id         = id;
    ReId       = reId;
    Name       = name;
    CountryCode = countryCode;
    ShortName   = shortName;
    CountryName = countryName;
    TaxUnitName = taxUnitName;
  }

  public int    Id          { get; }
  public string ReId        { get; set; }
  public string Name        { get; set; }

  public string ShortName
  {
    get => _shortName;
    set
    {
      // The inequality check skips the event when the same value is assigned again. Strings
      // compare by content here, so an equal but distinct string instance raises nothing.
      if (_shortName != value)
      {
        _shortName = value;
        OnPropertyChanged(nameof(ShortName));
      }
    }
  }

  public string CountryCode { get; }
  public double GrossResources { get; set; }

  public double CountryGrossResources { get; set; }

  public string CountryName
  {
    get => _countryName;
    set
    {
      if (_countryName != value)
      {
        _countryName = value;
        OnPropertyChanged(nameof(CountryName));
      }
    }
  }

  public bool Duplicate
  {
    get => _duplicate;
    set
    {
      if (_duplicate != value)
      {
        _duplicate = value;
        OnPropertyChanged(nameof(Duplicate));
      }
    }
  }

  public string TaxUnitName
  {
    get => _taxUnitName;
    set
    {
      if (_taxUnitName != value)
      {
        _taxUnitName = value;
        OnPropertyChanged(nameof(TaxUnitName));
      }
    }
  }

  public event PropertyChangedEventHandler PropertyChanged;

  [NotifyPropertyChangedInvocator]
  protected virtual void OnPropertyChanged(string propertyName)
  {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }
}
