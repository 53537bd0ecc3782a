/*
 * Models a measure whose values are derived from a list of input measures, which may themselves be
 * calculated. Calculate first runs Calculate on every input over the same input table.
 * PerformCalculation then visits each column and row cell, gathers one value per input in Measures
 * order and reduces them with the per-cell overload, which subclasses override. The result table
 * goes to applyConversion. DependantMeasures and GetAdditionalRequestPackages recurse through
 * nested calculated inputs, and cloneTo deep-copies the input list.
 */
using System;
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;


namespace Jallalin.ZalnoZa.Datastructure
{
  /// <summary>
  /// Defines a measure field whose values are calculated from other measure fields.
  /// </summary>
  internal class CalculatedMeasureField : MeasureField
  {
    #region Dependencies

    /// <summary>
    /// Input measures in the order their values reach the per-cell overload: entry i here becomes
    /// values[i] there.
    /// </summary>
    private List<MeasureField> measures = new List<MeasureField>();

    #endregion Dependencies

    #region .ctor

    public CalculatedMeasureField(string fullName, uint id)
      : base(fullName, id)
    {
    }

    #endregion .ctor

    #region MeasuresChanged

    public event EventHandler VariablesChanged;

    protected void fireVariablesChanged()
    {
      if (VariablesChanged != null)
      {
        // Subscribers receive this field as sender and null event arguments.
        VariablesChanged(this, null);
      }
    }

    #endregion MeasuresChanged

    #region Properties

    /// <summary>
    /// The measures that are used in this calculated measure.
    /// </summary>
    public List<MeasureField> Measures
    {
      get { return this.measures; }
      private set { this.measures = value; }
    }

    /// <summary>
    /// Flattens nested calculated inputs down to plain measures, depth first, keeping duplicates.
    /// If A uses B (built from C and D) and E, it yields C, D, E.
    /// </summary>
    public IEnumerable<MeasureField> DependantMeasures
    {
      get
      {
        foreach (var mf in this.Measures)
        {
          if (mf is CalculatedMeasureField)
          {
            foreach (var cmf in (mf as CalculatedMeasureField).DependantMeasures)
            {
              yield return cmf;
            }
          }
          else
          {
            yield return mf;
          }
        }
      }
    }

    public int? FolderID
    {
      get;
      set;
    }

    #endregion Properties

    #region Methods

    public override void Calculate(SplitDataTable inputTable)
    {
      foreach (var mf in this.measures)
      {
        mf.Calculate(inputTable);
      }
      StructuredDataTable sdt = this.PerformCalculation(inputTable);
      this.applyConversion(sdt);
    }



    public virtual StructuredDataTable PerformCalculation(SplitDataTable inputTable)
    {
      StructuredDataTable retTable = inputTable.CreateOutputFor(this);
      for (int x = 0; x < retTable.ColDim.IndexCount; ++x)
      {
        for (int y = 0; y < retTable.RowDim.IndexCount; y++)
        {

          float[] tmpValues = new float[this.measures.Count];

          for (int i = 0; i < this.measures.Count; ++i)
          {
            float val = inputTable.Tables[this.measures[i].Id][x, y];
            // An input's own conversion factor is applied only when this field has no active
            // conversion, and NaN blanks stay NaN. Example: factor 1000 turns 2.5 into 2500.
            if (!float.IsNaN(val) && this.activeConversion == null && measures[i].ActiveConversion != null)
            {
              val *= measures[i].ActiveConversion.Factor;
            }
            tmpValues[i] = val;
          }

          retTable[x, y] = PerformCalculation(tmpValues);
        }
      }

      return retTable;
    }



    /// <summary>
    /// The base reduction returns NaN for every cell, so a subclass must supply the formula.
    /// </summary>
    public virtual float PerformCalculation(float[] values)
    {
      return float.NaN;
    }

    public virtual List<RequestItem> GetAdditionalRequestPackages(DataManager dataManager)
    {
      List<RequestItem> reqItems = new List<RequestItem>();
      foreach (var mf in measures)
      {
        if (mf is CalculatedMeasureField)
        {
          reqItems.AddRange(((CalculatedMeasureField)mf).GetAdditionalRequestPackages(dataManager));
        }
      }

      // Each call adds one to the Level of everything it returns, including items already raised
      // by nested calls, so nesting depth accumulates in Level.
      foreach (var item in reqItems)
      {
        item.Level++;
      }

      return reqItems;
    }
    #endregion: Methods

    protected override void cloneTo(MeasureField mf)
    {
      base.cloneTo(mf);
      // Appends deep clones to the target's list without clearing it. The target must be a
      // CalculatedMeasureField or the cast throws.
      foreach (var m in this.Measures)
      {
        ((CalculatedMeasureField)mf).Measures.Add((MeasureField)m.Clone());
      }
    }
  }



}
