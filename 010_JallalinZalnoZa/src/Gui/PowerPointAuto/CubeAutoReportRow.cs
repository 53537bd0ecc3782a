/*
 * Holds one report row: a name, a nesting level and a float list that starts empty and is filled
 * in place.
 */
namespace Jallalin.ZalnoZa.Gui.PowerPointAuto
{
    using System.Collections.Generic;

    internal class CubeAutoReportRow
    {
        public string Name { set; get; }
        public List<float> Values { private set; get; }
        public int Level { get; set; }

        public CubeAutoReportRow()
		{
            Values = new List<float>();
        }
    }
}
