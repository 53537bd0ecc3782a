/*
 * Wraps a single float value, which is zero after the parameterless constructor.
 */
namespace Jallalin.ZalnoZa.DataView.ChartEssentials
{
    class ChartIndex
    {
        public float Value { get; set; }
        public ChartIndex() { }
        public ChartIndex(float value)
        {
            Value = value;
        }

    }
}
