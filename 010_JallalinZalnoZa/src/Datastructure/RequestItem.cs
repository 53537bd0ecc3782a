/*
 * Bundles a TableRequestPackage with the split fields and measures it asks for. PrepareForSending
 * fills in any empty axes before the request goes out. LoadResult then wraps the returned table in
 * a SplitDataTable built from the same Rows and Columns. Timing is logged only while the
 * LogTimingToFile setting is on.
 */
using System.Collections.Generic;
using System.Text;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Properties;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Helpers;
using WelleLia.CubeBrowser.Package;

namespace Jallalin.ZalnoZa.Datastructure
{
	internal class RequestItem
	{
		public TableRequestPackage RequestPackage { get; private set; }
		public bool Done { get; set; }

		public List<SplitItem> Filters { get; private set; }
		public List<SplitItem> Rows { get; private set; }
		public List<SplitItem> Columns { get; private set; }

		public TimeLogger TimeLogger { get; set; }

		public List<MeasureField> Values { get; private set; }

		public SplitDataTable Result { get; set; }

		public int Level { get; set; }
		
		public RequestItem(TableRequestPackage requestPackage)
		{
			RequestPackage = requestPackage;
			if (General.Default.LogTimingToFile)
            {
                // TimeLogger stays null unless the setting is on; the later Log calls check the
                // same setting.
                TimeLogger = TimeLogger.Start(requestPackage.RequestId.ToString());
            }
			
			Values = new List<MeasureField>();
			Filters = new List<SplitItem>();
			Rows = new List<SplitItem>();
			Columns = new List<SplitItem>();
		}

		public void LoadResult(DataTable<uint,uint> dataTable)
		{
			Result = new SplitDataTable(Rows, Columns, dataTable);
			if (General.Default.LogTimingToFile)
			{
				TimeLogger.Log("Result-loaded");
			}
		}

		public void PrepareForSending()
		{
			// An empty SplitItem is added to any empty axis, so both lists hold at least one item
			// when sent and when LoadResult uses them.
			if(Rows.Count == 0) Rows.Add(new SplitItem());
			if(Columns.Count == 0) Columns.Add(new SplitItem());
			if (General.Default.LogTimingToFile)
			{
				TimeLogger.Log("sending");
			}
		}

		/// <summary>
		/// Lists measure names in brackets, for example "[A][B]".
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();
			foreach(MeasureField mf in Values)
			{
				sb.Append("[");
				sb.Append(mf.Name);
				sb.Append("]");
			}
			return sb.ToString();
		}
	}
}
