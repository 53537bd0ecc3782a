/*
 * Computes a discounted present value for each year cell of a measure.
 * GetAdditionalRequestPackages must run first: it builds an extra request for the present-value
 * measure over the years after the first included one and, if SumMeasureField is set, a second
 * request with Year removed, storing them in PvDataRequest and FutureSumDataRequest.
 * PerformCalculation later reads those requests' Result tables alongside its own input. It merges
 * the tables into per-row year sequences and walks each one backwards, so every cell's result
 * includes the discounted value of all later entries.
 */
using System.Collections.Generic;
using System.Linq;
using WelleLia.CubeBrowser;
using Jallalin.ZalnoZa.Datastructure.Data;
using Jallalin.ZalnoZa.Exceptions;
using Jallalin.ZalnoZa.Properties;
using WelleLia.CubeBrowser.Package;
using TableRequestPackage = WelleLia.CubeBrowser.Package.TableRequestPackage;

namespace Jallalin.ZalnoZa.Datastructure
{
	internal class EpvMeasureField : CalculatedMeasureField
	{
		private decimal discountRate = 0.05m;
		public decimal DiscountRate
		{
			get { return discountRate; }
			set
			{
				discountRate = value;
				fireVariablesChanged();
			}
		}
		public MeasureField SumMeasureField { get; set; }
		public MeasureField PvMeasureField { get; set; }
		public bool YearPresent { get; set; }
		public RequestItem FutureSumDataRequest { get; set; }
		public RequestItem PvDataRequest { get; set; }

		public override string Caption
		{
			get
			{
				var sb = new System.Text.StringBuilder();
				sb.Append(Name);
				if(PvMeasureField is InterpolatedMeasureField)
				{
					sb.Append(" ");
					sb.Append(((InterpolatedMeasureField)PvMeasureField).InterpolationFactor);
				}
				sb.Append(" ");
				// The rate is shown as a truncated whole percent: 0.05 gives "5%", 0.075 gives
				// "7%".
				sb.Append((int)(DiscountRate * 100));
				sb.Append("%");
				return sb.ToString();
			}
		}
		
		public override string SeriesName
		{
			get { return base.SeriesName; }
		}

		public EpvMeasureField(string fullName, uint id) : base(fullName, id)
		{
		
		}

		internal override CubeField Clone()
		{
			var emf = new EpvMeasureField(FullName, Id);
			// Setting DiscountRate on the clone fires its change notification. PvMeasureField is
			// then taken from the clone's own first measure, not copied from this instance.
			if(SumMeasureField != null) emf.SumMeasureField = SumMeasureField.Clone() as MeasureField;
			emf.DiscountRate = DiscountRate;
			cloneTo(emf);
			if(emf.Measures.Count > 0)
			{
				emf.PvMeasureField = emf.Measures[0];
			}
			return emf;
		}


		public override StructuredDataTable PerformCalculation(SplitDataTable inputTable)
		{
			StructuredDataTable outputTable = inputTable.CreateOutputFor(this);
			// Measures[0] is expected to be the present-value measure; its CloneID keys the output
			// tables of both this input and the extra PV request.
			StructuredDataTable rawInputTable = inputTable.OutputTables[Measures[0].CloneID];
			StructuredDataTable pvTable = PvDataRequest.Result.OutputTables[Measures[0].CloneID];
			StructuredDataTable futurSumTable = FutureSumDataRequest == null ? null : FutureSumDataRequest.Result.OutputTables[SumMeasureField.CloneID];

			var startYear = 0;
			for (var i = 0; i < PvDataRequest.Filters.Count; ++i)
			{
				if (PvDataRequest.Filters[i].Name!="Year") continue;

				SplitItem item = PvDataRequest.Filters[i];
				if(item.IncludedMembersCount >= 1) throw new InvalidStructureException("Present Value requires Year to be in rows/columns");
				startYear = int.Parse(item.IncludedMembers[0].Name);
			}
			
			var appendixPresent = true;
			for (var i = 0; i < PvDataRequest.Rows.Count; ++i)
			{
				// When the Year row of the PV request package has no included members, no appendix
				// table is merged.
				if (PvDataRequest.Rows[i].Name == "Year" && PvDataRequest.RequestPackage?.Rows[i].IncludedMembers.Count == 0)
					appendixPresent = false;
			}
		
			// Each entry's Table tag records which of the merged tables holds the value, so the
			// loop below knows where to read it.
			var yearArray = new YearCalcArray();
			yearArray.AddTable(rawInputTable, YearDataAddressTable.Input, startYear);
			if (appendixPresent)
				yearArray.AddTable(pvTable, YearDataAddressTable.Appendix, 0);
			if (futurSumTable != null)
				yearArray.AddTable(futurSumTable, YearDataAddressTable.FutureSum, 2100);
			

			// With the default rate of 0.05 this gives 1.05; the mid-year factor is then
			// 1/sqrt(1.05), about 0.976, or 1 when mid-year discounting is off.
			float discountFactorPerYear = 1 + (float)DiscountRate;
			var discountFactorZeroPointFive = ResolveSquareRootDiscountFactor(discountFactorPerYear);
			foreach (var addresses in yearArray.Arrays)
			{
				float oldValue = 0;
				// Running backwards carries later values into earlier ones. With mid-year
				// discounting off, rate 0.05, and two yearly inputs of 100, the last year gives
				// 100 and the first gives 100 + 100/1.05 = 195.24.
				for(int i=addresses.Count-1; i>=0; --i)
				{
					float inputValue = 0;
					YearDataAddress address = addresses[i];
					switch (address.Table)
					{
						case YearDataAddressTable.Input:
							inputValue = rawInputTable[address.X, address.Y];
							break;
						case YearDataAddressTable.Appendix:
							inputValue = pvTable[address.X, address.Y];
							break;
						case YearDataAddressTable.FutureSum:
							inputValue = futurSumTable[address.X, address.Y];
							if (float.IsNaN(inputValue)) inputValue = 0;
							break;
					}
					// Blank (NaN) cells count as 0 so a gap does not poison the running total.
					if (float.IsNaN(inputValue)) inputValue = 0;
					
					oldValue = inputValue * discountFactorZeroPointFive + oldValue / discountFactorPerYear;
					// Appendix and future-sum entries feed the running total but are never written
					// to the output.
					if (address.Table == YearDataAddressTable.Input)
					{
						outputTable[address.X, address.Y] = oldValue;
					}
				}
			}
			return outputTable;
		}


		private float ResolveSquareRootDiscountFactor(float discountFactor)
		{
			// Returns 1/sqrt(discountFactor) when the EPVMidYearDiscountingEnabled setting is on,
			// otherwise 1.
			return (float) (General.Default.EPVMidYearDiscountingEnabled ? 1d / System.Math.Sqrt(discountFactor) : 1d);
		}
		
		public override List<RequestItem> GetAdditionalRequestPackages(DataManager dataManager)
		{
			var list = base.GetAdditionalRequestPackages(dataManager);
			if(PvMeasureField == null) throw new InvalidStructureException("Present Value calculated measure is not valid");
			RequestItem ri = dataManager.CreateRequest(new[] {PvMeasureField});
			bool isFromColumns = false;
			bool isFromRows = false;
			TableRequestPackage trp = ri.RequestPackage;
			SplitItem item = null;
			PackedSplitField pf = null;
			int itemIndex = 0;

			// Year is looked up in rows, then columns, then filters; within one list the last
			// match wins, and itemIndex records its position for the removals below.
			for (var i = 0; i < dataManager.Rows.Count; ++i)
			{
				if (dataManager.Rows[i].Name == "Year")
				{
					item = dataManager.Rows[i] as SplitItem;
					pf = trp.Rows[i];
					itemIndex = i;
					isFromRows = true;
				}
			}
			if (item == null)
			{
				for (var i = 0; i < dataManager.Cols.Count; ++i)
				{
					if (dataManager.Cols[i].Name == "Year")
					{
						item = dataManager.Cols[i] as SplitItem;
						pf = trp.Columns[i];
						itemIndex = i;
						isFromColumns = true;
					}
				}
			}
			if (item == null)
			{
				for (var i = 0; i < dataManager.Filters.Count; ++i)
				{
					if (dataManager.Filters[i].Name == "Year")
					{
						item = dataManager.Filters[i] as SplitItem;
						pf = trp.Filters[i];
						itemIndex = i;
						if(item.IncludedMembersCount >= 1) throw new InvalidStructureException("Present Value requires Year to be in rows/columns");
					}
				}
			}

			if (item == null) throw new InvalidStructureException("Present Value requires Year to be on the table");
			
			
			// The PV request keeps only members that are not included and come after the first
			// included one. With members 2020–2025 and 2021–2022 included, it asks for 2023, 2024
			// and 2025.
			pf.IncludedMembers.Clear();
			var encounteredIncluded = false;
			for (var i = 0; i < item.Members.Count; ++i)
			{
				if (item.IsMemberIncluded(i))
				{
					encounteredIncluded = true;
					continue;
				}
				if(encounteredIncluded) pf.IncludedMembers.Add(new PackedMemberField(item.Members[i].Id));
				
			}
			// A Year taken from filters is moved into the PV request's rows so that its result is
			// split by year.
			if (!isFromColumns && !isFromRows)
			{
				ri.RequestPackage.Filters.RemoveAt(itemIndex);
				ri.Filters.RemoveAt(itemIndex);
				ri.RequestPackage.Rows.Add(pf);
				ri.Rows.Add(item);
			}
			PvDataRequest = ri;
			list.Add(ri);

			if (SumMeasureField != null)
			{
				RequestItem ri2 = dataManager.CreateRequest(new[] {SumMeasureField});

				TableRequestPackage trp2 = ri2.RequestPackage;
				// Year is removed at the same index it had in the current layout, so this
				// request's result is not split by year.
				if (isFromColumns)
				{
					trp2.Columns.RemoveAt(itemIndex);
					ri2.Columns.RemoveAt(itemIndex);
				}
				else if (isFromRows)
				{
					trp2.Rows.RemoveAt(itemIndex);
					ri2.Rows.RemoveAt(itemIndex);
				}
				else
				{
					trp2.Filters.RemoveAt(itemIndex);
					ri2.Filters.RemoveAt(itemIndex);
				}
				FutureSumDataRequest = ri2;
				list.Add(ri2);
			}
    	
			return list;
		}
	}
}
