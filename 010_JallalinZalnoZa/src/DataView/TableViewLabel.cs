using Jallalin.ZalnoZa.Datastructure;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>
    /// The name of a split field on one level of a table dimension, shown beside its members.
    /// </summary>
    internal class TableViewLabel : TableViewCell
    {
        public TableViewLabel(SplitItem field, int width, int height)
        {
            Field = field;
            Width = width;
            Height = height;
        }

        public SplitItem Field { get; }

        /// <summary>The field that sorting and filtering from the label act on: the label's own field.</summary>
        public SplitItem ActionField => Field;

        public int Width { get; set; }
        public int Height { get; set; }

        public override string ToolTipText => Field.Name;
    }
}
