using System.Collections.Generic;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.DataView.ChartTypes;
using Jallalin.ZalnoZa.DataView.Drawing;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    /// <summary>
    /// One series of a chart: its values per measure category (one value per axis position), the
    /// member it stands for, its visual settings and the runs of non-blank values (Ranges).
    /// </summary>
    internal class Series
    {
        /// <summary>A run of positions From..To (both included).</summary>
        internal struct Range
        {
            public int From { get; private set; }
            public int To { get; private set; }

            public Range(int from, int to)
            {
                From = from;
                To = to;
            }

            /// <summary>True when the other range lies wholly inside this one.</summary>
            public bool InRange(Range other)
            {
                return other.From >= From && other.To <= To;
            }
        }

        /// <summary>Raised when the line settings of this series were changed by the user.</summary>
        public event ChartConfigurationChangedHandler LineSettingsChanged;

        public Series()
        {
            Values = new SeriesValues();
            Ranges = new List<Range>();
        }

        public SeriesValues Values { get; private set; }

        public SeriesSettings SeriesSettings { get; set; }

        /// <summary>Captions of the members the series stands for, outer to inner, joined with " - ".</summary>
        public string CaptionFull { get; set; }

        /// <summary>The legend text: the full caption, or the member's own caption when that is empty.</summary>
        public string Caption
        {
            get
            {
                if (!string.IsNullOrEmpty(CaptionFull))
                    return CaptionFull;
                return ActionField != null ? ActionField.Caption : string.Empty;
            }
        }

        /// <summary>Member ids (and calculation) that key the series' saved settings.</summary>
        public UintArray Crossarray { get; set; }

        /// <summary>Sum of the values the series shows; orders the series.</summary>
        public float SortValue { get; set; }

        /// <summary>Rank of the series by SortValue, highest first.</summary>
        public int SortIndex { get; set; }

        public MemberItem ActionField { get; set; }

        public MeasureField MeasureField { get; set; }

        public List<Range> Ranges { get; private set; }

        public void FireLineSettingsChanged()
        {
            if (LineSettingsChanged != null)
                LineSettingsChanged(ChartConfigurationChangedType.LineSettings);
        }
    }

    /// <summary>
    /// The values of a series, kept apart per measure category in the order they were added. The
    /// plain indexer and Count read the first category added (the Values category when present).
    /// </summary>
    internal class SeriesValues
    {
        private readonly Dictionary<MeasureFieldCategories, List<float>> lists = new Dictionary<MeasureFieldCategories, List<float>>();
        private readonly List<MeasureFieldCategories> order = new List<MeasureFieldCategories>();

        public void Add(MeasureFieldCategories category, float value)
        {
            List<float> list;
            if (!lists.TryGetValue(category, out list))
            {
                list = new List<float>();
                lists.Add(category, list);
                order.Add(category);
            }
            list.Add(value);
        }

        public bool HasCategory(MeasureFieldCategories category)
        {
            return lists.ContainsKey(category);
        }

        /// <summary>The values of one category (an empty list when the series has none).</summary>
        public List<float> Get(MeasureFieldCategories category)
        {
            List<float> list;
            return lists.TryGetValue(category, out list) ? list : new List<float>();
        }

        /// <summary>A copy of the values of one category, free to be changed by the caller.</summary>
        public List<float> GetClonedList(MeasureFieldCategories category)
        {
            return new List<float>(Get(category));
        }

        private List<float> Main
        {
            get
            {
                if (lists.ContainsKey(MeasureFieldCategories.Values))
                    return lists[MeasureFieldCategories.Values];
                return order.Count > 0 ? lists[order[0]] : new List<float>();
            }
        }

        public int Count
        {
            get { return Main.Count; }
        }

        public float this[int index]
        {
            get { return Main[index]; }
        }
    }
}
