/*
 * Holds display text and an integer value, both set only through the constructor.
 */
namespace WelleLia.ArcGISMap.UI.Dialogs.BufferSelection
{
    internal class LayerListItem
    {
        public LayerListItem(string text, int value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }

        public int Value { get; private set; }
    }
}
