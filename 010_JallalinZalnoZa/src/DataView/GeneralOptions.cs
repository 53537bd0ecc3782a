/*
 * Holds a tab's calculation settings and tells listeners when they change. Each property setter
 * compares the new value with the stored one; only a different value is stored and raises
 * OptionsChanged, always with ReCalculate, so assigning the same value again triggers nothing.
 * Listeners are not serialized with the settings and are not copied by Clone, so each copy or
 * loaded instance starts with no subscribers.
 */
using System;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>What changed in a tab's general options.</summary>
    internal enum OptionsChangedType
    {
        ReCalculate
    }

    internal delegate void OptionsChangedHandler(OptionsChangedType change);

    /// <summary>The calculation applied to a whole tab's values (DataManagerOptions.CalculationType).</summary>
    internal enum CalculationType
    {
        None
    }

    /// <summary>
    /// A tab's calculation options. TabBase copies them into its DataManager's options whenever
    /// OptionsChanged is raised; a changed value raises it with ReCalculate.
    /// </summary>
    [Serializable]
    internal class GeneralOptions : ICloneable
    {
        private CalculationType calculationType;
        private bool blankAsZero;
        private bool useNormalChartType;
        private int normalChartTypePointIndex;
        private bool useSlidingAverage;
        /// <summary>
        /// A new instance starts with a sliding-average count of 5, even while UseSlidingAverage is
        /// off.
        /// </summary>
        private int slidingAverageCount = 5;
        private bool splitMultilevelExtraChartTypes = true;

        /// <summary>
        /// The attribute applies to the event's backing field, so subscribed handlers are skipped
        /// when the options are serialized.
        /// </summary>
        [field: NonSerialized]
        internal event OptionsChangedHandler OptionsChanged;

        internal CalculationType CalculationType
        {
            get { return calculationType; }
            // Every setter below follows the same pattern: compare, store, then notify, so
            // listeners read the new value when they are called.
            set { if (value != calculationType) { calculationType = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal bool BlankAsZero
        {
            get { return blankAsZero; }
            set { if (value != blankAsZero) { blankAsZero = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal bool UseNormalChartType
        {
            get { return useNormalChartType; }
            set { if (value != useNormalChartType) { useNormalChartType = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal int NormalChartTypePointIndex
        {
            get { return normalChartTypePointIndex; }
            set { if (value != normalChartTypePointIndex) { normalChartTypePointIndex = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal bool UseSlidingAverage
        {
            get { return useSlidingAverage; }
            set { if (value != useSlidingAverage) { useSlidingAverage = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal int SlidingAverageCount
        {
            get { return slidingAverageCount; }
            set { if (value != slidingAverageCount) { slidingAverageCount = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal bool SplitMultilevelExtraChartTypes
        {
            get { return splitMultilevelExtraChartTypes; }
            set { if (value != splitMultilevelExtraChartTypes) { splitMultilevelExtraChartTypes = value; FireOptionsChanged(OptionsChangedType.ReCalculate); } }
        }

        internal void FireOptionsChanged(OptionsChangedType change)
        {
            // With no subscribers the event is null, and the null-conditional call makes firing a
            // no-op.
            OptionsChanged?.Invoke(change);
        }

        /// <summary>A copy of the values without the listeners.</summary>
        public object Clone()
        {
            // MemberwiseClone also copies the delegate field; without the next line the clone
            // would notify the original's listeners. Every other field is a value type, so the
            // copy shares no other state.
            var clone = (GeneralOptions)MemberwiseClone();
            clone.OptionsChanged = null;
            return clone;
        }
    }
}
