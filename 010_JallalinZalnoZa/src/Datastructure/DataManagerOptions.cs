/*
 * Holds the calculation settings for one chart tab and raises DataManagerOptionsChanged, with no
 * arguments, whenever a setter stores a value that differs from the current one. Assigning the
 * value already held raises nothing. The sliding-average window defaults to 5, and a stored zero
 * reverts to 5 when read.
 */
using Jallalin.ZalnoZa.DataView;

namespace Jallalin.ZalnoZa.Datastructure
{
  internal delegate void DataManagerOptionsChangedHandler();

  /// <summary>
  /// This class will contain the calculation stuff for a chart tab.
  /// </summary>
  internal class DataManagerOptions
  {
    private CalculationType calculationType;
    private bool useSlidingAverage;
    /// <summary>
    /// Five is the default window; the getter treats zero as unset.
    /// </summary>
    private int slidingAverageCount = 5;
    private int normalChartTypePointIndex;
    private bool useNormalChartType;
    private bool splitMultilevelExtraChartTypes = true;
    private bool blankAsZero;

    public event DataManagerOptionsChangedHandler DataManagerOptionsChanged;
    public CalculationType CalculationType
    {
      get { return this.calculationType; }
      set
      {
        // Comparing first keeps repeated assignments from notifying listeners.
        if (value != this.calculationType)
        {
          this.calculationType = value;
          fireDataManagerOptionsChanged();
        }
      }
    }

    public bool UseSlidingAverage
    {
      get { return this.useSlidingAverage; }
      set
      {
        if (value != this.useSlidingAverage)
        {
          this.useSlidingAverage = value;
          fireDataManagerOptionsChanged();
        }
      }
    }

    public int NormalChartTypePointIndex
    {
      get { return this.normalChartTypePointIndex; }
      set
      {
        if (value != this.normalChartTypePointIndex)
        {
          this.normalChartTypePointIndex = value;
          fireDataManagerOptionsChanged();
        }
      }
    }

    public bool UseNormalChartType
    {
      get { return this.useNormalChartType; }
      set
      {
        if (value != this.useNormalChartType)
        {
          this.useNormalChartType = value;
          fireDataManagerOptionsChanged();
        }
      }
    }

    public int SlidingAverageCount
    {
      get
      {
        // A stored zero is replaced by 5 on read without raising the event. So setting 0 fires
        // once, and later reads return 5.
        if (this.slidingAverageCount == 0)
        {
          this.slidingAverageCount = 5;
        }
        return this.slidingAverageCount;
      }
      set
      {
        if (value != this.slidingAverageCount)
        {
          this.slidingAverageCount = value;
          fireDataManagerOptionsChanged();
        }
      }
    }
    public bool SplitMultilevelExtraChartTypes
    {
      get
      {
        return this.splitMultilevelExtraChartTypes;
      }
      set
      {
        if (value != this.splitMultilevelExtraChartTypes)
        {
          this.splitMultilevelExtraChartTypes = value;
          fireDataManagerOptionsChanged();
        }
      }
    }

    public bool BlankAsZero
    {
      get { return blankAsZero; }
      set { if (value != this.blankAsZero) { this.blankAsZero = value; fireDataManagerOptionsChanged(); } }
    }

    private void fireDataManagerOptionsChanged()
    {
      // Listeners run synchronously in subscription order, and nothing tells them which option
      // changed.
      if (this.DataManagerOptionsChanged != null)
      {
        this.DataManagerOptionsChanged();
      }
    }
  }
}
