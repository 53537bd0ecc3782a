using System.Collections.Generic;
using WelleLia.CubeBrowser.Data;

namespace WelleLia.CubeBrowser.Package
{
    public partial class TableRequestPackage
    {
        /// <summary>
        /// A request for exactly the headers of the given dimensions: each level becomes a split field
        /// (on Columns or Rows) that keeps only the members found on that level.
        /// </summary>
        public TableRequestPackage(DataDimension columns, DataDimension rows) : this()
        {
            Columns = fromDimension(columns);
            Rows = fromDimension(rows);
        }

        private static List<PackedSplitField> fromDimension(DataDimension dimension)
        {
            var fields = new List<PackedSplitField>();
            for (int level = 0; level < dimension.LevelCount; level++)
            {
                var field = new PackedSplitField(dimension.AxisList[level].Item);
                fields.Add(field);
                if (field.Id == 0)
                    continue;
                field.IncludeAll = false;
                var seen = new HashSet<uint>();
                for (int index = 0; index < dimension.IndexCount; index++)
                {
                    var item = dimension[level, index];
                    if (item != null && seen.Add(item.Item))
                        field.IncludedMembers.Add(new PackedMemberField(item.Item));
                }
            }
            return fields;
        }
    }
}
