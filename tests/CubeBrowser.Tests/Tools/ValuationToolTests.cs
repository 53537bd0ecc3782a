using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.ValuationTool;
using Jallalin.ZalnoZa.Gui.ValuationTool.SpreadSheetQueries;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OfficeOpenXml;

namespace CubeBrowser.Tests.Tools
{
    /// <summary>
    /// The valuation model queued on the stand-in web API, and a spreadsheet query's handling of its
    /// table. The generator is built directly: the dialog's licence gate (ValuationToolDialog.IsValid)
    /// stays closed and is not passed here.
    /// </summary>
    [TestClass]
    public class ValuationToolTests
    {
        [TestMethod]
        public void QueuedModelIsSavedWithTheSampleAsset()
        {
            TestLogin.StartWebApi().JobStepMilliseconds = 100;
            TestLogin.LogIn();
            Assert.IsFalse(ValuationToolDialog.IsValid);

            var generator = new ValuationToolGeneratorUCube();
            generator.Assets[1] = new ValuationToolAsset(1, "REID-0001", "Alpha Field", "Alpha Field", "NO", "Norway", "");
            bool finished = false;
            generator.Finished += () => finished = true;
            var input = generator.GetUCubeEmInputViewModel(ValuationToolScenarioType.High);
            input.Type = 1;
            // Run as the dialog runs it: the continuations come back through this thread's messages.
            var run = generator.Create(input, null, CancellationToken.None);
            TestLogin.Wait(() => run.IsCompleted);
            if (run.IsFaulted && !(run.Exception.InnerException is Win32Exception))
                throw run.Exception; // (a Win32Exception: no program on this machine opens the saved workbook)

            Assert.IsTrue(finished);
            var folder = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Jallalin Energy", "ValuationTool"));
            using (var workbook = new ExcelPackage(folder.GetFiles("UCubeEM_*.xlsx").OrderBy(f => f.LastWriteTimeUtc).Last()))
            {
                var job = workbook.Workbook.Worksheets["Job"];
                var scenario = Enumerable.Range(1, job.Dimension.End.Row).Single(r => job.Cells[r, 1].Text == "scenario");
                Assert.AreEqual("5", job.Cells[scenario, 2].Text);
                Assert.AreEqual("REID-0001", workbook.Workbook.Worksheets["assets"].Cells[1, 1].Text);
            }
        }

        /// <summary>
        /// Hub production with a factor: each base production column of a year takes the factor's
        /// blend of the five case columns of its asset and category; the case columns are dropped.
        /// </summary>
        [TestMethod]
        public void HubProductionBlendsTheCasesIntoTheBaseColumns()
        {
            string[] names = { "Asset", "NULL", "OilAndGasCategory", "ProductionBaseCase", "ProductionLowLowCase", "ProductionLowCase", "ProductionMidLowCase", "ProductionMidCase", "ProductionHighCase", "CrudeOil", "Condensate", "NGL", "Gas" };
            var ids = new ValuationToolItemIDs(names.Select((name, i) => new { name, i }).ToDictionary(p => p.name, p => (uint)(p.i + 1)));
            // Points 50..90: at 85 the blend is halfway between the Mid and High cases.
            var factor = new InterpolatedMeasureField("Oil price factor", 900) { InterpolationFactor = 85 };
            factor.Points.AddRange(new[] { 50f, 60f, 70f, 80f, 90f });
            var query = new HubProductionQuery(new List<uint> { 100 }, new PackedSplitField(50), ids, factor);
            typeof(HubProductionQuery).GetMethod("createPackage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(query, null);

            // One asset and one year: base production 100, then the cases LowLow..High at 1, 2, 3, 4 and 6,
            // times the category's number.
            var table = new WelleLia.CubeBrowser.Data.DataTable();
            foreach (uint level in new[] { ids.Asset, ids.NULL, ids.OilAndGasCategory })
                table.ColDim.AddLevel(level);
            table.RowDim.AddLevel(3250741);
            table.RowDim.AddItem(new DataAxisItem { Item = 3250745 }, 0);
            uint[] valueFields = { ids.Production, ids.ProductionLowLowCase, ids.ProductionLowCase, ids.ProductionMidLowCase, ids.ProductionMidCase, ids.ProductionHighCase };
            float[] values = { 100, 1, 2, 3, 4, 6 };
            uint[] categories = { ids.CrudeOil, ids.Condensate, ids.NGL, ids.Gas };
            for (int v = 0; v < valueFields.Length; v++)
                for (int c = 0; c < categories.Length; c++)
                {
                    table.ColDim.AddItem(new DataAxisItem { Item = 100 }, 0);
                    table.ColDim.AddItem(new DataAxisItem { Item = valueFields[v] }, 1);
                    table.ColDim.AddItem(new DataAxisItem { Item = categories[c] }, 2);
                    table[table.Width - 1, 0] = values[v] * (c + 1);
                }

            query.ProcessPackage(table);

            Assert.AreEqual(4, table.Width);
            for (int c = 0; c < categories.Length; c++)
            {
                Assert.AreEqual(categories[c], table.ColDim[2, c].Item);
                Assert.AreEqual(5f * (c + 1), table[c, 0], 1e-4, "category " + c);
            }
        }
    }
}
