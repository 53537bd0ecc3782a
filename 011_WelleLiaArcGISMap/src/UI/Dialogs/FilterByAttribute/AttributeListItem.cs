/*
 * Pairs a display text with a value and an optional field type; all three can be set only by the
 * constructors.
 */
namespace WelleLia.ArcGISMap.UI.Dialogs.FilterByAttribute
{
    public class AttributeListItem
    {
        /// <summary>
        /// This constructor leaves FieldType null, so code that reads FieldType must handle null.
        /// </summary>
        public AttributeListItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public AttributeListItem(string text, string value, string fieldType)
        {
            Text = text;
            Value = value;
            FieldType = fieldType;
        }

        public string Text { get; private set; }
        public string Value { get; private set; }
        public string FieldType { get; private set; }
    }
}
