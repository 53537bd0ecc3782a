using System;

namespace WelleLia.ArcGISMap.Annotations
{
  /// <summary>
  /// Specify what is considered to be used implicitly when marked
  /// with <see cref="UsedImplicitlyAttribute"/> or <see cref="MeansImplicitUseAttribute"/>.
  /// </summary>
  [Flags]
  public enum ImplicitUseTargetFlags
  {
    /// <summary>
    /// Default is the same as Itself, 1. WithMembers is 3, the type plus its members.
    /// </summary>
    Default = Itself,
    Itself = 1,
    Members = 2,
    WithMembers = Itself | Members,
  }
}
