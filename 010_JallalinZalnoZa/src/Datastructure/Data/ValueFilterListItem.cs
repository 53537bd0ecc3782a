/*
 * Holds an index with its float value and a Delete flag; the two-argument constructor leaves
 * Delete false.
 */
namespace Jallalin.ZalnoZa.Datastructure.Data
{
    class ValueFilterListItem
    {
        public int Index { get; set; }
        public float Value { get; set; }
        public bool Delete { get; set; }

        public ValueFilterListItem(int index, float value)
        {
            this.Index = index;
            this.Value = value;
        }

        public ValueFilterListItem(int index, float value, bool delete) : this(index, value)
        {
            this.Delete = delete;
        }
    }
}
