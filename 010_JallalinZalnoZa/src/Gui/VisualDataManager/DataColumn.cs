/*
 * Holds one named column's values split into included and excluded string lists, both starting
 * empty, plus a FilterText that prefixes summary labels.
 */
using System.Collections.Generic;

namespace Jallalin.ZalnoZa.Gui.VisualDataManager
{
    public class DataColumn
    {
        public List<string> Included { get; private set; }
        public List<string> Excluded { get; private set; }
        public string Name { get; set; }
        public string FilterText { get; set; }

        public DataColumn(string name)
        {
            this.Name = name;
            this.Included = new List<string>();
            this.Excluded = new List<string>();
        }
    }
}
