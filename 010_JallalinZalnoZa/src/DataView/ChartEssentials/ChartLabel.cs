/*
 * Describes one value label to draw: its position, how it is offset from that point, the number
 * shown and whether it is a percentage.
 */
using System.Drawing;

namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    class ChartLabel
    {
        public PointF Position { get; private set; }
        public ChartLabelOffsetType Offset { get; private set; }
        public float Value { get; private set; }
        public bool isPercent { get; private set; }

        public ChartLabel(PointF position, ChartLabelOffsetType offset, float value)
        {
            Position = position;
            Offset = offset;
            Value = value;
        }

        /// <summary>
        /// The three-argument constructor leaves isPercent false.
        /// </summary>
        public ChartLabel(PointF position, ChartLabelOffsetType offset, float value,bool isPercent) : this(position, offset, value) {
            this.isPercent = isPercent;
        }
    }
}
