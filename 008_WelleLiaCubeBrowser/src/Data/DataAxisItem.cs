/*
 * Describes one header cell: a value, the number of lines it covers (SpanAlong, default 1) and the
 * number of levels it covers (SpanAcross, default 1). The non-generic form fixes the value type to
 * uint.
 */
namespace WelleLia.CubeBrowser.Data
{
    public class DataAxisItem : DataAxisItem<uint>
    {
        public DataAxisItem()
        {
        }
    }

    public class DataAxisItem<HeaderItem> where HeaderItem : System.IComparable<HeaderItem>
    {
        public event DataAxisItemSpanChangeHandler<HeaderItem> SpanAlongChanged;
        public HeaderItem Item { get; set; }
        public int SpanAlong
        {
            get
            {
                return this.spanAlong;
            }
            // Raises SpanAlongChanged with the old and new span only on a real change; this is how
            // DataAxis learns to resize its line map.
            set
            {
                if (this.spanAlong != value)
                {
                    int oldSpanAlong = this.spanAlong;
                    this.spanAlong = value;
                    if (this.SpanAlongChanged != null)
                        this.SpanAlongChanged(this, oldSpanAlong, this.spanAlong);
                }
            }
        }
        public int SpanAcross { get; set; }

        private int spanAlong = 1;

        public DataAxisItem()
        {
            this.SpanAcross = 1;
        }

        public DataAxisItem(HeaderItem item) : this()
        {
            this.Item = item;
        }

        /// <summary>
        /// Sets the span field directly, so the copy raises no event, and it starts with no
        /// listeners.
        /// </summary>
        public DataAxisItem<HeaderItem> Clone()
        {
            return new DataAxisItem<HeaderItem>(Item)
            {
                SpanAcross = SpanAcross,
                spanAlong = spanAlong,
            };
        }
    }
}
