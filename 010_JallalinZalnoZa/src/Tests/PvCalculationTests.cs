/*
 * Unit tests for the EPV measure. SplitAboveCalculation builds a present-value request restricted
 * to 2012 and a data request for the asset's later years, and fills each with a hand-built table
 * of ones. It runs the sub-measure E, then the EPV with mid-year discounting switched on just for
 * that call, and checks each asset's 2012 output against a backward-discounted sum worked out in
 * the test.
 */
using System.Collections.Generic;
using Jallalin.ZalnoZa.Datastructure.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Jallalin.ZalnoZa.Datastructure;
using WelleLia.CubeBrowser.Data;
using DataTable = WelleLia.CubeBrowser.Data.DataTable<uint, uint>;

namespace Jallalin.ZalnoZa.Tests
{
    [TestClass]
    public class PvCalculationTests
    {
        [TestMethod]
        public void SplitAboveCalculation()
        {
            // The same asset and year split objects are added to both requests below, so changes
            // to them, such as the year exclusion, are shared by both.
            RequestItem pvDataRequest = new RequestItem(null);
            pvDataRequest.Columns.Add(new MeasureInterfaceSplitField());
            RequestItem dataRequest = new RequestItem(null);
            dataRequest.Columns.Add(new MeasureInterfaceSplitField());
            // The cloned EPV's CloneID is the key its results are read back under from the output
            // tables at the end.
            EpvMeasureField epv = new EpvMeasureField("EPV", 1).Clone() as EpvMeasureField;
            epv.PvDataRequest = dataRequest;
            MeasureField E = new MeasureField("E", 2).Clone() as MeasureField;
            epv.Measures.Add(E);
            SplitItem assetRow = new SplitItem("Asset", 4);
            assetRow.Members.Add(new MemberField("test1", 41));
            assetRow.Members.Add(new MemberField("test2", 42));
            assetRow = assetRow.Clone() as SplitItem;
            pvDataRequest.Rows.Add(assetRow);
            dataRequest.Rows.Add(assetRow);
            SplitItem yearRow = new SplitItem("Year", 3);
            yearRow.Members.Add(new MemberField("2012", 32012));
            yearRow.Members.Add(new MemberField("2013", 32013));
            yearRow.Members.Add(new MemberField("2014", 32014));
            yearRow = yearRow.Clone() as SplitItem;
            // Only the first year member, 2012, stays included in the shared year split.
            yearRow.ExcludeAll();
            yearRow.IncludeMember(0, true);
            pvDataRequest.Rows.Add(yearRow);
            dataRequest.Rows.Add(yearRow);

            CubeStructure.LoadDummyStructure(new List<CubeField> { E });

            DataTable d = new DataTable();
            d.ColDim.AxisList.Add(new DataAxis<uint, uint> { Item = 0 });
            // Column item 2 is E's id, so the single value column holds E; the row axes use split
            // ids 4 (asset) and 3 (year).
            d.ColDim.AddItem(new DataAxisItem<uint>(2), 0); //colDim
            d.RowDim.AxisList.Add(new DataAxis<uint, uint> { Item = 4 });
            // Row entries pair up by position across the two row axes: row 0 is asset 41 in 2012
            // and row 1 is asset 42 in 2012.
            d.RowDim.AddItem(new DataAxisItem<uint>(41), 0);
            d.RowDim.AddItem(new DataAxisItem<uint>(42), 0);
            d.RowDim.AxisList.Add(new DataAxis<uint, uint> { Item = 3 });
            d.RowDim.AddItem(new DataAxisItem<uint>(32012), 1);
            d.RowDim.AddItem(new DataAxisItem<uint>(32012), 1);
            d[0, 0] = 1;
            d[0, 1] = 1;
            pvDataRequest.LoadResult(d);
            SplitDataTable sdt = pvDataRequest.Result;

            DataTable d2 = new DataTable();
            d2.ColDim.AxisList.Add(new DataAxis<uint, uint> { Item = 0 });
            d2.ColDim.AddItem(new DataAxisItem<uint>(2), 0); //colDim
            d2.RowDim.AxisList.Add(new DataAxis<uint, uint> { Item = 4 });
            // Rows here are (41,2013), (41,2014), (42,2013), (42,2014), each set to 1 below.
            d2.RowDim.AddItem(new DataAxisItem<uint>(41), 0);
            d2.RowDim.AddItem(new DataAxisItem<uint>(41), 0);
            d2.RowDim.AddItem(new DataAxisItem<uint>(42), 0);
            d2.RowDim.AddItem(new DataAxisItem<uint>(42), 0);
            d2.RowDim.AxisList.Add(new DataAxis<uint, uint> { Item = 3 });
            d2.RowDim.AddItem(new DataAxisItem<uint>(32013), 1);
            d2.RowDim.AddItem(new DataAxisItem<uint>(32014), 1);
            d2.RowDim.AddItem(new DataAxisItem<uint>(32013), 1);
            d2.RowDim.AddItem(new DataAxisItem<uint>(32014), 1);
            d2[0, 0] = 1;
            d2[0, 1] = 1;
            d2[0, 2] = 1;
            d2[0, 3] = 1;
            dataRequest.LoadResult(d2);
            SplitDataTable sdt2 = dataRequest.Result;

            // E runs on the later-year table before epv.Calculate runs on the 2012 table.
            E.Calculate(sdt2);
            // The flag is a shared settings default, so it is set back to false right after the
            // EPV calculation so that later tests still see it off.
            Properties.General.Default.EPVMidYearDiscountingEnabled = true;
            epv.Calculate(sdt);
            Properties.General.Default.EPVMidYearDiscountingEnabled = false;


            var discount = epv.DiscountRate;
            float expected = 0;

            // Backward recursion over the asset's later years, latest first. Each year's value
            // counts with half-year discounting (1 / sqrt(1 + rate)), and the running total is
            // discounted one full year. With no rate, two later years valued 1 give 1 + 1 = 2.
            float halfYear = (float)(1d / System.Math.Sqrt(1 + (float)discount));
            // Asset 41's values are used, latest year first (row 1 is 2014); with no rate the
            // three steps give 1, 2, then 3.
            expected = d2[0, 1] * halfYear + expected / (1 + (float)discount);
            expected = d2[0, 0] * halfYear + expected / (1 + (float)discount);
            
            expected = d[0, 0] * halfYear + expected / (1 + (float)discount);

            // Both 2012 rows, assets 41 and 42, must hold the same value because every input is 1.
            Assert.AreEqual(expected, sdt.OutputTables[epv.CloneID][0,0]);
            Assert.AreEqual(expected, sdt.OutputTables[epv.CloneID][0, 1]);
        }

        [TestMethod]
        public void YearInFilter()
        {

        }
    }
}
