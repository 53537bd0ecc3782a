/*
 * Measure field that adds only a public AlreadyInHierarchy flag to MeasureField.
 */
using System;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;

namespace Jallalin.ZalnoZa.Datastructure
{
  /// <summary>
  /// Defines a measure field for the CustomMeasure calculations.
  /// </summary>
  internal class DummyUnitsMeasureField : MeasureField
  {

    #region: Properties
    public bool AlreadyInHierarchy;
    #endregion: Properties

    #region: .ctor

    public DummyUnitsMeasureField(string fullName, uint id)
      : base(fullName, id)
    {
    }

    #endregion: .ctor

    #region; ICloneable<DummyUnitsMeasureField> Members

    internal override CubeField Clone()
    {
      // The clone is rebuilt from the full name and id, and only AlreadyInHierarchy is copied on
      // top.
      var retValue = new DummyUnitsMeasureField(this.FullName, this.Id);
      retValue.AlreadyInHierarchy = this.AlreadyInHierarchy;
      return retValue;
    }

    #endregion; Cloneable Members
  }
}
