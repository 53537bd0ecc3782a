using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Jallalin.ZalnoZa.Gui.ValuationTool;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using OfficeOpenXml;

namespace CubeBrowser.Tests.Tools
{
    /// <summary>
    /// The valuation model queued on the stand-in web API. The generator is built directly: the
    /// dialog's licence gate (ValuationToolDialog.IsValid) stays closed and is not passed here.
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
    }
}
