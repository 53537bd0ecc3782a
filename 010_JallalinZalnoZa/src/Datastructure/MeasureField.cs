/*
 * Holds one numeric (measure) field of a cube and turns its raw values into the numbers that are
 * shown. The constructor looks up units for the active cube and picks a default conversion.
 * Calculate builds this field's output table from a split table, scales it by the conversion
 * factor and files it under CloneID. PostCalculate then reshapes that table in a fixed order:
 * first the calculation type (blank-to-zero, cumulative, difference or logarithm), then
 * normalization, then the sliding average. Links read from a hash-checked cache file, or requested
 * from the server, decide which split fields IsFieldRelated accepts, and GetTitle builds the
 * caption from the same settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UnitsSystem;
using Jallalin.MeldeRo.Package;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.Datastructure
{
    /// <summary>
    /// Denotes a non-dimensional field, that is, a measure field
    /// </summary>
    public class MeasureField : CubeField
    {
        /// <summary>
        /// Raised with no arguments whenever the current calculations object reports a change;
        /// calculations_Change forwards it.
        /// </summary>
        public event CalculationOptionsChangeHandler CalculationOptionsChange;

        #region Public properties

        public string FullName { get { return fullName; } set { fullName = value; } }

        public Guid CloneID { get { return cloneID; } set { cloneID = value; } }

        public MeasureFieldCalculations Calculations
        {
            get { return calculations; }
            // Assigning a non-null object subscribes to its Change event, so later option changes
            // reach CalculationOptionsChange; assigning null leaves no subscription.
            private set
            {
                calculations = value;
                if (calculations != null)
                {
                    calculations.Change += calculations_Change;
                }
            }
        }

        /// <summary>
        /// Set by the constructor to the most recently constructed field named "Longitude"; Clone
        /// also runs that constructor, so a clone replaces the stored instance.
        /// </summary>
        public static MeasureField Longitude { get; set; }

        /// <summary>
        /// Set in the same way as Longitude, for the most recently constructed field named
        /// "Latitude".
        /// </summary>
        public static MeasureField Latitude { get; set; }

        /// <summary>
        /// Expected SHA-256 digest of this field's cache file; LoadFromFile compares it byte by
        /// byte and falls back to the server on any mismatch or if it is missing.
        /// </summary>
        public Byte[] Hash { get; set; }

        public bool Valid { get; set; }

        /// <summary>
        /// True once units were found by the constructor's lookup or set through SetUnits.
        /// </summary>
        public bool HasUnits { get { return Units != null; } }

        public Units Units => units;
        public UnitsGroup UnitsGroup_BigParent => unitsGroup_BigParent;

        public Conversion ActiveConversion
        {
            get => activeConversion;
            set
            {
                // Unlike this setter, SetUnits and the constructor write the backing field
                // directly, so they raise no ActiveConversionChanged.
                activeConversion = value;
                ActiveConversionChanged?.Invoke(this, null);
            }
        }

        public event EventHandler ActiveConversionChanged;

        public virtual string UnitsName
        {
            // Null without units; otherwise the active conversion's text, or the units' own text
            // when no conversion is active.
            get { return !HasUnits ? null : activeConversion == null ? Units.ToString() : activeConversion.ToString(); }
            // On this class the setter always throws; the name can only be read.
            set { throw new Exception("Error: not possible to assign units name to a regular measure field."); }
        }

        public override string Caption { get { return Name; } }

        #endregion Public properties

        #region Private fields

        private string fullName = "";
        /// <summary>
        /// Keyed by split field id, so AddLink with a repeated id replaces the earlier link;
        /// cloneTo hands this same dictionary instance to the clone, so links added through either
        /// object are seen by both.
        /// </summary>
        private Dictionary<uint, MeasureLink> measureLinks = new Dictionary<uint, MeasureLink>();

        private Guid cloneID;
        private MeasureFieldCalculations calculations;
        protected Units units;
        protected UnitsGroup unitsGroup_BigParent;
        protected Conversion activeConversion;

        #endregion Private fields

        #region Constructor

        public MeasureField(String fullName, uint id)
        {
            // Name and FullName start out equal; Caption and the width estimate below use Name.
            Name = fullName;
            FullName = fullName;
            Id = id;
            Calculations = new MeasureFieldCalculations();
            // Units come with the active cube; a field made before a cube is selected has none.
            if (UserLicense.Instance.ActiveCube != null)
                UnitsSystem.UnitsSystem.Get(Id, UserLicense.Instance.ActiveCube.Id, out unitsGroup_BigParent, out units);
            // Runs after the units lookup, so a field created with no active cube, or with no
            // units found, has a null conversion and Calculate leaves its values unscaled.
            activeConversion = getDefaultConversion();
            // Rough pixel width of the caption: a name of 5 characters gives 5*6+20 = 50, and a
            // larger Width already set is kept.
            Width = Math.Max(Name.Length * 6 + 20, Width);
            // Matched by exact, case-sensitive name.
            if (Name == "Longitude") { Longitude = this; }
            if (Name == "Latitude") { Latitude = this; }
        }

        #endregion Constructor

        #region UnitsGroup-related

        protected Conversion getDefaultConversion()
        {
            return !HasUnits ? null : Units.GetDefaultConversion();
        }

        /// <summary>
        /// Returns the first conversion, searched group by group, whose name matches exactly; with
        /// no match it falls back to the first conversion of the first group, and it returns null
        /// when there are no units or no conversions at all.
        /// </summary>
        public Conversion GetConversionByName(string conversionName)
        {
            if (!HasUnits) { return null; }
            foreach (var conversionGroup in Units.ConversionGroups)
            {
                foreach (var conversion in conversionGroup.Conversions)
                {
                    if (conversion.ConversionName == conversionName)
                    {
                        return conversion;
                    }
                }
            }
            if (Units.ConversionGroups.Count > 0 && Units.ConversionGroups[0].Conversions.Count > 0)
            {
                return Units.ConversionGroups[0].Conversions[0];
            }
            return null;
        }

        public void SetUnits(Units u)
        {
            // Stores the units' own group as the parent group and passes no conversion, so the
            // units' default conversion becomes active.
            SetUnits(u.UnitsGroup, u, null);
        }

        public void SetUnits(Units u, Conversion conversionSelected)
        {
            // Stores the BigParent of the units' group, and keeps the given conversion unless it
            // is null.
            SetUnits(u.UnitsGroup.BigParent, u, conversionSelected);
        }

        public void SetUnits(UnitsGroup ug, Units u, Conversion conversionSelected)
        {
            // The three fields are written together, so the active conversion always belongs to
            // the units just set; a null conversion falls back to the new units' default.
            unitsGroup_BigParent = ug;
            units = u;
            activeConversion = conversionSelected ?? getDefaultConversion();
        }

        #endregion UnitsGroup-related

        private void Calculations_Change()
        {
            if (CalculationOptionsChange != null)
            {
                CalculationOptionsChange();
            }
        }

        #region Calculate related

        /// <summary>
        /// Handler that the Calculations setter attaches to the calculations object; it only passes
        /// the notice on to subscribers of CalculationOptionsChange.
        /// </summary>
        private void calculations_Change()
        {
            if (CalculationOptionsChange != null)
            {
                CalculationOptionsChange();
            }
        }

        /// <summary>
        /// Calculates the value table after all the data has been loaded.
        /// </summary>
        /// <param name="table"></param>
        public virtual void PostCalculate(StructuredDataTable table)
        {
            // The order matters: normalization and the sliding average below work on values
            // already changed by the calculation type, so a cumulative series is normalized after
            // it has been summed.
            switch (Calculations.CalculationType)
            {
                case MeasureFieldCalculationType.Default:
                    makeDefault(table);
                    break;

                case MeasureFieldCalculationType.Cumulative:
                    makeCumulative(table);
                    break;

                case MeasureFieldCalculationType.Difference:
                case MeasureFieldCalculationType.DifferencePercent:
                    makeDifference(table);
                    break;

                case MeasureFieldCalculationType.Logarithmic:
                    makeLogarithmic(table, Calculations.LogBase);
                    break;

                default:
                    break;
            }
            // Normalization runs only for a type other than Off; makeNormal relies on this guard.
            if (Calculations.NormalChartType != MeasureFieldNormalizeType.Off)
            {
                makeNormal(table);
            }
            // The sliding average runs last, so it smooths values that are already normalized.
            if (Calculations.UseSlidingAverage)
            {
                MakeSlidingAverage(table);
            }
        }

        /// <summary>
        /// Calculates the value display values for several outputs.
        /// </summary>
        /// <param name="inputTable">The dataset to take values.</param>
        public virtual void Calculate(SplitDataTable inputTable)
        {
            // The output table is built from the input for this field and then scaled by the
            // active conversion.
            StructuredDataTable table = inputTable.CreateOutputWithDataFor(this);

            applyConversion(table);

            // Keyed by CloneID, so each clone gets its own output slot; a second Calculate with
            // the same CloneID overwrites the earlier table.
            inputTable.OutputTables[CloneID] = table;
        }

        #region helper methods

        /// <summary>
        /// Repeats the last found value into the next cells with missing values until a new actual value is found.
        /// </summary>
        /// <param name="table">the dataset to work with.</param>
        private void blankCellsRepeat(StructuredDataTable table)
        {
            // Fills each column forward: [NaN, 2, NaN, NaN, 5] becomes [NaN, 2, 2, 2, 5]. Blanks
            // before the first value stay NaN because nothing precedes them.
            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                float lastNotNaN = float.NaN;
                for (int y = 0; y < h; y++)
                {
                    if (float.IsNaN(table[x, y]) && !float.IsNaN(lastNotNaN))
                    {
                        table[x, y] = lastNotNaN;
                    }
                    else
                    {
                        lastNotNaN = table[x, y];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row of the next non-NaN cell below currentY in column x, or -1 when the rest
        /// of the column is blank.
        /// </summary>
        private int blankCellsNextValue(StructuredDataTable table, int x, int currentY)
        {
            for (int y = currentY + 1; y < table.Height; y++)
            {
                if (!float.IsNaN(table[x, y])) return y;
            }
            return -1;
        }

        private float interpolate(int x, int x0, float y0, int x1, float y1)
        {
            // Straight-line value at x between (x0, y0) and (x1, y1); for x0=1, y0=2, x1=4, y1=8
            // and x=2 it gives 2 + 1*6/3 = 4. Equal x values return the mean so there is no
            // division by zero.
            return x1 - x0 == 0
                ? (y0 + y1) / 2
                : y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }

        /// <summary>
        /// Interpolates (linear) between the value before and after the missing value.
        /// </summary>
        /// <param name="table">the dataset to work with.</param>
        private void blankCellsInterpolate(StructuredDataTable table)
        {
            // Fills blanks in each column by linear interpolation between the last value and the
            // next one. The anchor is not moved onto filled cells, so every blank in a gap uses
            // the same two ends: [NaN, 2, NaN, NaN, 8] becomes [NaN, 2, 4, 6, 8]. Leading blanks
            // stay NaN.
            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                float lastNotNaN = float.NaN;
                int lastNotNaNY = -1;
                for (int y = 0; y < h; y++)
                {
                    if (float.IsNaN(table[x, y]) && !float.IsNaN(lastNotNaN))
                    {
                        int nextY = blankCellsNextValue(table, x, y);
                        // No value follows, so every remaining cell in the column takes the last
                        // value ([1, NaN, NaN] becomes [1, 1, 1]) and the column is finished.
                        if (nextY < 0)
                        {
                            for (int tempX = y; tempX < h; tempX++)
                            {
                                table[x, tempX] = lastNotNaN;
                            }
                            break;
                        }
                        table[x, y] = interpolate(y, lastNotNaNY, lastNotNaN, nextY, table[x, nextY]);
                    }
                    else
                    {
                        lastNotNaN = table[x, y];
                        lastNotNaNY = y;
                    }
                }
            }
        }

        protected void handleBlankCells(StructuredDataTable table)
        {
            // Dispatches on the blank-handling mode; any other mode leaves the table unchanged.
            switch (Calculations.HandleBlanksMode)
            {
                case HandleBlanksModeType.Connect:
                    blankCellsRepeat(table);
                    break;

                case HandleBlanksModeType.Interpolate:
                    blankCellsInterpolate(table);
                    break;

                case HandleBlanksModeType.Zero:
                    // Blanks become zero only for the Default calculation type; the other types
                    // deal with the Zero mode in their own code.
                    if (Calculations.CalculationType == MeasureFieldCalculationType.Default)
                        convertBlanksToZero(table);
                    break;
            }
        }

        /// <summary>
        /// Multiplies every non-NaN cell by the active conversion factor, so blanks stay blank;
        /// with no active conversion the table is left as it is.
        /// </summary>
        protected void applyConversion(StructuredDataTable table)
        {
            if (activeConversion == null)
            {
                return;
            }
            for (int x = 0; x < table.Width; x++)
            {
                for (int y = 0; y < table.Height; y++)
                {
                    if (!float.IsNaN(table[x, y]))
                    {
                        table[x, y] *= activeConversion.Factor;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces every NaN cell with 0 and leaves all other cells as they are.
        /// </summary>
        protected void convertBlanksToZero(StructuredDataTable table)
        {
            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {
                    if (float.IsNaN(table[x, y]))
                    {
                        table[x, y] = 0.0f;
                    }
                }
            }
        }

        /// <summary>
        /// get divide-by values if the Normalize type is set to "on point"
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private float[][] makeNormalOnPoint(StructuredDataTable table)
        {
            // Builds the divisors for the point mode: for each column, every segment gets the
            // value at row p of the whole table. p is capped at the last row, so an index of 10 in
            // a 4-row table uses row 3.
            int w = table.Width;
            int h = table.Height;
            int p = Calculations.NormalChartTypePointIndex;
            if (p >= h)
            {
                p = h - 1;
            }
            var ary = new List<float[]>();

            for (int x = 0; x < w; x++)
            {
                int i = 0;
                for (int y = 0; y < h; y++)
                {
                    // A segment begins at any row after the first whose split level is above 1,
                    // and only when split extra chart types are on; without that option the whole
                    // column is one segment, i = 0. The three other normalization loops use the
                    // same rule, so their segment indexes line up.
                    if (Calculations.SplitMultilevelExtraChartTypes
                        && table.RowDim.GetSplitOnIndex(y) > 1 && y > 0)
                    {
                        i++;
                    }
                    if (ary.Count <= i)
                    {
                        ary.Add(new float[w]);
                    }
                    ary[i][x] = table[x, p];
                }
            }
            return ary.ToArray();
        }

        /// <summary>
        /// get divide-by values if the Normalize type is set to "on max"
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private float[][] makeNormalOnMax(StructuredDataTable table)
        {
            // Builds the divisors for the max mode: each segment's divisor is its largest value,
            // and because the arrays start at 0 the divisor is never below 0. A segment that is
            // all negative therefore gets 0, and makeNormal sets its cells to zero.
            int w = table.Width;
            int h = table.Height;
            var ary = new List<float[]>();
            for (int x = 0; x < w; x++)
            {
                int i = 0;
                for (int y = 0; y < h; y++)
                {
                    if (Calculations.SplitMultilevelExtraChartTypes
                        && table.RowDim.GetSplitOnIndex(y) > 1 && y > 0)
                    {
                        i++;
                    }
                    if (ary.Count <= i)
                    {
                        ary.Add(new float[w]);
                    }

                    ary[i][x] = Math.Max(ary[i][x], table[x, y]);
                }
            }
            return ary.ToArray();
        }

        /// <summary>
        /// get divide-by values if the Normalize type is set to "on sum"
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        private float[][] makeNormalOnSum(StructuredDataTable table)
        {
            // Builds the divisors for the sum mode: each divisor is the segment's total. One NaN
            // cell makes that total NaN, and makeNormal then writes 0 for the whole segment.
            int w = table.Width;
            int h = table.Height;
            var ary = new List<float[]>();
            for (int x = 0; x < w; x++)
            {
                int i = 0;
                for (int y = 0; y < h; y++)
                {
                    if (Calculations.SplitMultilevelExtraChartTypes
                        && table.RowDim.GetSplitOnIndex(y) > 1 && y > 0)
                    {
                        i++;
                    }
                    if (ary.Count <= i)
                    {
                        ary.Add(new float[w]);
                    }
                    ary[i][x] += table[x, y];
                }
            }
            return ary.ToArray();
        }

        /// <summary>
        /// Expresses each cell as a percentage of its segment's divisor: with the sum mode, the
        /// values 2, 3 and 5 have a divisor of 10 and become 20, 30 and 50.
        /// </summary>
        private void makeNormal(StructuredDataTable table)
        {
            int w = table.Width;
            int h = table.Height;
            float[][] dividesBy = null;
            switch (Calculations.NormalChartType)
            {
                case MeasureFieldNormalizeType.OnPoint:
                    dividesBy = makeNormalOnPoint(table);
                    break;

                case MeasureFieldNormalizeType.OnMax:
                    dividesBy = makeNormalOnMax(table);
                    break;

                case MeasureFieldNormalizeType.OnSum:
                    dividesBy = makeNormalOnSum(table);
                    break;
            }
            for (int x = 0; x < w; x++)
            {
                int i = 0;
                for (int y = 0; y < h; y++)
                {
                    if (Calculations.SplitMultilevelExtraChartTypes
                        && table.RowDim.GetSplitOnIndex(y) > 1 && y > 0)
                    {
                        i++;
                    }
                    // Written as two comparisons so that both a zero divisor and a NaN divisor
                    // take the else branch and give 0.
                    if (dividesBy[i][x] > 0 || dividesBy[i][x] < 0)
                    {
                        table[x, y] = table[x, y] / dividesBy[i][x] * 100;
                    }
                    else
                    {
                        table[x, y] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Smooths each column by rows. Results go into a temporary array and are written back only
        /// when the column is finished, so every window reads the original values and not ones
        /// already averaged.
        /// </summary>
        private void MakeSlidingAverage(StructuredDataTable table)
        {
            int width = table.Width;
            int height = table.Height;

            for (int x = 0; x < width; x++)
            {
                float[] column = new float[height];
                for (int y = 0; y < height; y++)
                {
                    // Gets the nominal window, which may reach before row 0 or past the last row.
                    CalculateSlidingPositions(y, Calculations.SlidingAverageCount, out var start, out var end);
                    var trueStart = start;
                    var trueEnd = end;

                    // Walks back from y: trueStart becomes 0 if the window goes before the first
                    // row, or the first row of the current segment if a segment boundary comes
                    // first; otherwise it stays at start.
                    for (int position = y; position >= start; position--)
                    {
                        if (position < 0)
                        {
                            trueStart = 0;
                            break;
                        }
                        if (position > 0 && Calculations.SplitMultilevelExtraChartTypes && table.RowDim.GetSplitOnIndex(position) > 1)
                        {
                            trueStart = position;
                            break;
                        }
                    }

                    // Walks forward so that trueEnd stops at the row before the next segment
                    // begins.
                    for (int position = y + 1; position <= end; position++)
                    {
                        if (position < height && Calculations.SplitMultilevelExtraChartTypes && table.RowDim.GetSplitOnIndex(position) > 1)
                        {
                            trueEnd = position - 1;
                            break;
                        }
                    }

                    // Clamps the end to the table. The nominal start and end are passed on
                    // unclamped, so the edge modes can tell how many window positions fall
                    // outside.
                    if (trueEnd >= height)
                    {
                        trueEnd = height - 1;
                    }

                    column[y] = CalculateSlidingValue(table, x, y, start, end, trueStart, trueEnd);
                }

                for (int i = 0; i < height; i++)
                {
                    table[x, i] = column[i];
                }
            }
        }

        private void CalculateSlidingPositions(int rowNum, int slidingAverageCount, out int start, out int end)
        {
            // Window for a count of 3 at row 5: Trailing gives rows 3..5, Leading gives 5..7, and
            // Midpoint gives 4..6. For an even count of 4, Midpoint gives floor(3.5)=3 to
            // floor(6.5)=6, so the extra row falls before the centre. Any other type is treated as
            // Midpoint.
            switch (Calculations.SlidingAverageType)
            {
                case SlidingAverageType.Trailing:
                    start = rowNum - slidingAverageCount + 1;
                    end = rowNum;
                    break;
                case SlidingAverageType.Leading:
                    start = rowNum;
                    end = rowNum + slidingAverageCount - 1;
                    break;
                case SlidingAverageType.Midpoint:
                default:
                    start = (int)Math.Floor(rowNum - (double)(slidingAverageCount - 1) / 2);
                    end = (int)Math.Floor(rowNum + (double)(slidingAverageCount - 1) / 2);
                    break;
            }
        }

        /// <summary>
        /// Averages column columnNum over the nominal window start..end, where only
        /// trueStart..trueEnd holds usable rows; the edge-points setting decides how the positions
        /// outside that range are treated.
        /// </summary>
        private float CalculateSlidingValue(StructuredDataTable table, int columnNum, int rowNum, int start, int end, int trueStart, int trueEnd)
        {
            var result = 0f;
            var slidingAverageCount = Calculations.SlidingAverageCount;

            // Positions outside the usable range read the nearest edge row, and a blank reuses the
            // last value seen, starting from the first non-NaN value in range, so the divisor
            // stays the full count. For a trailing window of 3 at row 0, all three positions read
            // row 0, giving 3v/3 = v.
            void CalculateDoubleCount()
            {
                var leftValue = float.NaN;
                for (int i = trueStart; i <= trueEnd; i++)
                {
                    if (!float.IsNaN(table[columnNum, i]))
                    {
                        leftValue = table[columnNum, i];
                        break;
                    }
                }

                for (int position = start; position <= end; position++)
                {
                    var actualPosition = position < trueStart ? trueStart : position > trueEnd ? trueEnd : position;
                    if (!float.IsNaN(table[columnNum, actualPosition]))
                    {
                        leftValue = table[columnNum, actualPosition];
                    }

                    result += leftValue;
                }
            }

            // Positions that fall outside the range or are blank are dropped and the divisor
            // shrinks: a trailing window of 3 at row 0 keeps one value, so the result is v/1.
            void CalculateIgnore()
            {
                for (int position = start; position <= end; position++)
                {
                    if (position < trueStart || position > trueEnd || float.IsNaN(table[columnNum, position]))
                    {
                        slidingAverageCount--;
                    }
                    else
                    {
                        result += table[columnNum, position];
                    }
                }
            }

            // Any position that falls outside the range or is blank makes the whole result NaN, so
            // edge rows lose their value.
            void CalculateExclude()
            {
                for (int position = start; position <= end; position++)
                {
                    if (position < trueStart || position > trueEnd || float.IsNaN(table[columnNum, position]))
                    {
                        result = float.NaN;
                        return;
                    }
                    result += table[columnNum, position];
                }
            }

            // A blank centre cell stays blank in every mode.
            if (float.IsNaN(table[columnNum, rowNum]))
            {
                return float.NaN;
            }

            switch (Calculations.EdgePointsType)
            {
                case SlidingAverageEdgePointsType.DoubleCount:
                    CalculateDoubleCount();
                    break;
                case SlidingAverageEdgePointsType.Ignore:
                    CalculateIgnore();
                    break;
                case SlidingAverageEdgePointsType.Exclude:
                    CalculateExclude();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // NaN when Ignore has dropped every position or Exclude has set NaN; otherwise the
            // total divided by the remaining count.
            return slidingAverageCount <= 0 || float.IsNaN(result) ? float.NaN : result / slidingAverageCount;
        }

        /// <summary>
        /// Replaces each column with its running total: [1, 2, 3] becomes [1, 3, 6]. Blanks that
        /// are not turned into zero stay NaN and do not change the total, so [1, NaN, 2] becomes
        /// [1, NaN, 3].
        /// </summary>
        private void makeCumulative(StructuredDataTable table)
        {
            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                float cumulative = 0.0f;
                int lastSplitLevel = 0;
                for (int y = 0; y < h; y++)
                {
                    int splitLevel = table.RowDim.GetSplitOnIndex(y);
                    // A rise in split level starts a new segment, and the total starts again from
                    // 0 when split extra chart types are on.
                    if (splitLevel > lastSplitLevel
                        && Calculations.SplitMultilevelExtraChartTypes)
                    {
                        cumulative = 0;
                    }
                    float v = table[x, y];
                    bool isNaN = float.IsNaN(v);
                    bool removeTrailing = false;
                    // BlankAsZero is checked first, so with it on a blank is never seen as blank
                    // by the reset or trailing checks below.
                    if (isNaN && calculations.BlankAsZero)
                    {
                        v = 0f;
                        isNaN = false;
                    }
                    // With ResetOnBlanks, [1, NaN, 2] becomes [1, NaN, 2], because the total
                    // restarts after the blank.
                    if (isNaN && calculations.ResetOnBlanks)
                    {
                        cumulative = 0f;
                    }
                    // Looks only at the cells below: if every one of them is blank, the loop stops
                    // and the rest of the column stays NaN.
                    if (isNaN && calculations.RemoveLeadingTrailingBlanks)
                    {
                        removeTrailing = true;
                        for (int searchTrailing = y + 1; searchTrailing < h; searchTrailing++)
                        {
                            if (!float.IsNaN(table[x, searchTrailing]))
                            {
                                removeTrailing = false;
                                break;
                            }
                        }
                    }
                    if (removeTrailing)
                    {
                        break;
                    }
                    // Zero mode counts the blank as 0 after any reset, so the cell shows the total
                    // so far, which is 0 if it was just reset.
                    if (isNaN
                        && calculations.HandleBlanksMode == HandleBlanksModeType.Zero)
                    {
                        v = 0f;
                        isNaN = false;
                    }
                    if (!isNaN)
                    {
                        table[x, y] = v + cumulative;
                        cumulative += v;
                    }

                    lastSplitLevel = splitLevel;
                }
            }
        }

        /// <summary>
        /// Does nothing unless BlankAsZero is on; then it replaces NaN cells with 0 and keeps the
        /// other values.
        /// </summary>
        private void makeDefault(StructuredDataTable table)
        {
            if (!calculations.BlankAsZero)
            {
                return;
            }

            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                float[] result = new float[h];
                for (int y = 0; y < h; y++)
                {
                    float v = table[x, y];
                    result[y] = (float.IsNaN(v) && calculations.BlankAsZero) ? 0.0f : v;
                }
                for (int y = 0; y < h; y++)
                {
                    table[x, y] = result[y];
                }
            }
        }

        /// <summary>
        /// Turns each cell into its logarithm in the given base (1000 in base 10 becomes 3). A
        /// blank, zero or negative cell becomes NaN.
        /// </summary>
        private void makeLogarithmic(StructuredDataTable table, double logBase)
        {
            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                float[] result = new float[h];
                for (int y = 0; y < h; y++)
                {
                    float v = table[x, y];
                    if (float.IsNaN(v) || v <= 0)
                    {
                        result[y] = float.NaN;
                    }
                    else
                    {
                        double d = Convert.ToDouble(v);
                        result[y] = Convert.ToSingle(Math.Log(d, logBase));
                    }
                }
                for (int y = 0; y < h; y++)
                {
                    table[x, y] = result[y];
                }
            }
        }

        private void makeDifference(StructuredDataTable table)
        {
            // Picks the row that a row is compared against. Without multilevel mode, or with a
            // single axis, this is the previous row. Otherwise it uses the item counts of the
            // second-to-last axis: a row in block i takes the row at the same position in block
            // i-1, so for counts [3, 3] row 4 maps to row 1. If block i has more children than
            // block i-1, it takes the row just before block i, so for counts [2, 3] row 4 maps to
            // row 2. Rows in the first block, or past every block, map to themselves.
            int GetParentCalculationMember(int index)
            {
                if (Calculations.MultilevelMode && table.RowDim.AxisList.Count > 1)
                {
                    int[] itemsPerAxis = table.RowDim.AxisList[table.RowDim.AxisList.Count - 2].GetItemsPerAxis();
                    int startIndex = 0;
                    for (int i = 0; i < itemsPerAxis.Length; i++)
                    {
                        if (index >= startIndex && index < startIndex + itemsPerAxis[i])
                        {
                            if (i == 0) { break; }
                            int childNumber = index - startIndex;
                            if (childNumber + 1 > itemsPerAxis[i - 1]) //children fill up whole layers in parent list
                            {
                                return startIndex - 1; //index of total
                            }
                            return startIndex - itemsPerAxis[i - 1] + childNumber;
                        }
                        startIndex += itemsPerAxis[i];
                    }
                    return index;
                }
                return index - 1;
            }

            int w = table.Width;
            int h = table.Height;
            for (int x = 0; x < w; x++)
            {
                var result = new float[h];

                int lastSplitLevel = 0;
                for (int y = 0; y < h; y++)
                {
                    float thisV = table[x, y];
                    float prevV = 0f;
                    // Row 0 has no row to compare with, so it starts with prevV = 0.
                    if (y != 0)
                    {
                        prevV = table[x, GetParentCalculationMember(y)];
                    }

                    // A blank becomes 0 under BlankAsZero. Otherwise it is marked NaN, unless Zero
                    // mode is on and the compared row holds a value.
                    if (float.IsNaN(thisV))
                    {
                        if (calculations.BlankAsZero)
                        {
                            thisV = 0f;
                        }
                        else if (calculations.HandleBlanksMode != HandleBlanksModeType.Zero || float.IsNaN(prevV))
                        {
                            result[y] = float.NaN;
                        }
                    }

                    if (float.IsNaN(prevV) && calculations.BlankAsZero)
                    {
                        prevV = 0f;
                    }

                    int splitLevel = table.RowDim.GetSplitOnIndex(y);
                    // The first row and the first row of each new split segment get no difference:
                    // they stay 0, or NaN if marked above, which Zero mode turns into 0.
                    if (y == 0
                        || (splitLevel > lastSplitLevel //means only that we are dealing with an axis that's been split
                            && Calculations.SplitMultilevelExtraChartTypes))
                    {
                        if (float.IsNaN(result[y])
                            && calculations.HandleBlanksMode == HandleBlanksModeType.Zero)
                        {
                            result[y] = 0.0f;
                        }
                    }
                    else if (Calculations.CalculationType == MeasureFieldCalculationType.Difference)
                    {
                        result[y] = thisV - prevV;
                    }
                    else if (Calculations.CalculationType == MeasureFieldCalculationType.DifferencePercent)
                    {
                        // A compared value of 0, or a row compared with itself, gives 0%;
                        // otherwise a value of 60 against 50 gives (60-50)/50*100 = 20.
                        if (prevV == 0 || y == GetParentCalculationMember(y))
                        {
                            result[y] = 0;
                        }
                        else
                        {
                            result[y] = ((thisV - prevV) / prevV) * 100;
                        }
                    }

                    lastSplitLevel = splitLevel;
                }
                // Written back only after the whole column is done, because the compared rows must
                // still hold their original values and not differences already computed.
                for (int y = 0; y < h; y++)
                {
                    table[x, y] = result[y];
                }
            }
        }

        #endregion helper methods

        #endregion Calculate related

        #region Clone related

        internal override CubeField Clone()
        {
            // Uses the public constructor, so the units lookup and the Longitude/Latitude
            // registration run again for the copy before cloneTo overwrites its state.
            var r = new MeasureField(FullName, Id);
            cloneTo(r);
            return r;
        }

        protected virtual void cloneTo(MeasureField mf)
        {
            // The link dictionary is shared, not copied.
            mf.measureLinks = measureLinks;

            // A clone made from a clone keeps the same CloneID, and so the same output slot in
            // Calculate; a clone made from a non-clone field gets a new Guid.
            if (FromClone)
            {
                mf.CloneID = CloneID;
            }
            else
            {
                mf.CloneID = Guid.NewGuid();
            }
            // The calculations are copied, so option changes on the clone do not reach the
            // original, and the setter subscribes the clone to its own copy.
            mf.Calculations = Calculations.Clone();
            mf.FromClone = true;

            // Only copies units when this field has them; otherwise the clone keeps whatever its
            // own constructor lookup found.
            if (HasUnits)
            {
                mf.SetUnits(unitsGroup_BigParent, units, activeConversion);
            }
        }

        #endregion Clone related

        #region Graph building related

        public void AddLink(MeasureLink link)
        {
            // Keyed by the split field id, so a second link for the same split field replaces the
            // first.
            measureLinks[link.SplitFieldId] = link;
        }

        /// <summary>
        /// A calculated field is related if any of its dependent measures is related, checked
        /// recursively. A plain field with no links is related to every field; otherwise the
        /// field's Id must be one of the link keys.
        /// </summary>
        public bool IsFieldRelated(CubeField field)
        {
            if (this is CalculatedMeasureField field1)
            {
                if (field1.DependantMeasures.Any(x => x.IsFieldRelated(field))) return true;
                return false;
            }
            if (this is CustomCalculatedMeasureField customCalculatedMeasureField)
            {
                if (customCalculatedMeasureField.DependantMeasures.Any(x => x.IsFieldRelated(field))) return true;
                return false;
            }
            if (measureLinks.Count == 0) return true;
            if (measureLinks.ContainsKey(field.Id)) return true;
            return false;
        }

        public override string GetTitle()
        {
            // The format "vum" asks for the name, the units and the modifiers.
            return GetTitle("vum");
        }

        public override string GetTitle(String format)
        {
            return GetTitle(format, null);
        }

        /// <summary>
        /// Each letter of format turns on a part: 'v' the caption, 'u' the units name, 'm' the
        /// calculation, normalization and sliding-average labels. For example "Sales", with units
        /// "kg", Cumulative and normalize on max, gives "Sales (kg, Cumulative, Normalize max)".
        /// </summary>
        public override String GetTitle(String format, String addAfter)
        {
            var sb = new StringBuilder();

            bool hasValue = format.Contains('v');
            bool hasUnits = format.Contains('u');
            bool hasModifiers = format.Contains('m');

            if (hasValue)
            {
                sb.Append(Caption);
            }
            // Uses the non-short-circuit OR, which on bools gives the same result as ||.
            if (hasUnits | hasModifiers)
            {
                var modifiers = new StringBuilder();
                if (hasValue) { modifiers.Append("("); }
                if (hasUnits && HasUnits) { modifiers.Append(UnitsName); }
                if (hasModifiers)
                {
                    // A comma follows the units only when a calculation label comes next; the
                    // normalization and sliding labels bring their own ", " prefix.
                    if (hasUnits && HasUnits && Calculations.CalculationType != MeasureFieldCalculationType.Default) { modifiers.Append(", "); }

                    switch (Calculations.CalculationType)
                    {
                        case MeasureFieldCalculationType.Cumulative:
                            modifiers.Append("Cumulative");
                            break;

                        case MeasureFieldCalculationType.Difference:
                            modifiers.Append("Difference");
                            break;

                        case MeasureFieldCalculationType.DifferencePercent:
                            modifiers.Append("Difference %");
                            break;
                    }
                    switch (Calculations.NormalChartType)
                    {
                        case MeasureFieldNormalizeType.OnMax:
                            modifiers.Append(", Normalize max");
                            break;

                        case MeasureFieldNormalizeType.OnPoint:
                            modifiers.Append(", Normalize point");
                            break;

                        case MeasureFieldNormalizeType.OnSum:
                            modifiers.Append(", Normalize sum");
                            break;
                    }
                    if (Calculations.UseSlidingAverage)
                    {
                        modifiers.Append(", Sliding avg");
                    }
                }
                if (addAfter != null) { modifiers.Append(addAfter); }
                if (hasValue) { modifiers.Append(")"); }
                // An empty pair of brackets is dropped entirely.
                if (modifiers.ToString() == "()")
                {
                    modifiers = new StringBuilder();
                }
                else if (modifiers.Length >= 4 && modifiers.ToString().Substring(1, 2) == ", ")
                {
                    modifiers.Remove(1, 2);
                }

                // The modifiers are separated from the caption by one space.
                if (modifiers.ToString() != String.Empty) { sb.Append(modifiers.Insert(0, " ").ToString()); }
            }

            return sb.ToString();
        }

        public override string ToString()
        {
            return GetTitle("vum");
        }

        #endregion Graph building related

        #region Load related

        /// <summary>
        /// Request server for server value.
        /// </summary>
        public void LoadFromServer()
        {
            // Sends a fragment request carrying this field's Id over the shared client connection;
            // nothing waits for a reply here.
            ClientConnection.Connection.Send(new RequestFragmentPackage(Id));
        }

        /// <summary>
        /// Loads the value request.
        /// </summary>
        public void LoadFromFile()
        {
            // Read outside the try block, so an active cube must be selected before this is
            // called; every later failure falls back to LoadFromServer.
            var cubeId = UserLicense.Instance.ActiveCube.Id;

            try
            {
                // Ensures the per-user cache folder exists before the file is read.
                var cachePath = Path.Combine(FilePath.UserData, Path.Combine("SystemFiles", UserLicense.Instance.Username, "Cache"));
                if (!Directory.Exists(cachePath)) { Directory.CreateDirectory(cachePath); }

                // The file name holds the cube and field ids: cube 7 and field 12 read
                // "value_7_12.bin". A missing file throws and goes to the catch.
                byte[] valueBuffer = File.ReadAllBytes(Path.Combine(
                    FilePath.UserData,
                    Path.Combine(Path.Combine("SystemFiles", UserLicense.Instance.Username, "Cache"), "value_" + cubeId + "_" + Id + ".bin")));
                SHA256 shaM = new SHA256Managed();
                byte[] hashValue = shaM.ComputeHash(valueBuffer);
                // The comparison loops over the computed digest's length; any differing byte
                // discards the file and asks the server instead.
                for (int index = 0; index < hashValue.Length; index++)
                {
                    if (hashValue[index] != Hash[index])
                    {
                        LoadFromServer();
                        return;
                    }
                }
                var br = new BinaryReader(new MemoryStream(valueBuffer));
                // The payload is a run of 4-byte unsigned link ids read to the end of the buffer,
                // each becoming a link from this field. A trailing partial id makes the read
                // throw, and the server is asked after the earlier links have already been added.
                while (br.BaseStream.Length > br.BaseStream.Position)
                {
                    uint linkFieldId = br.ReadUInt32();
                    AddLink(new MeasureLink(Id, linkFieldId));
                }
                br.Close();
            }
            catch
            {
                LoadFromServer();
            }
        }
    }

    #endregion Load related
}
