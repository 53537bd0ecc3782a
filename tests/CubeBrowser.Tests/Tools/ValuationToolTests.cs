using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Jallalin.ZalnoZa.Gui.ValuationTool;
using Microsoft.VisualStudio.TestTools.UnitTesting;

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
            try
            {
                generator.Create(input, null, CancellationToken.None).GetAwaiter().GetResult();
            }
            catch (Win32Exception)
            {
                // No program on this machine opens the saved workbook.
            }

            Assert.IsTrue(finished);
            var folder = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Jallalin Energy", "ValuationTool"));
            var saved = File.ReadAllText(folder.GetFiles("UCubeEM_*.xlsx").OrderBy(f => f.LastWriteTimeUtc).Last().FullName);
            StringAssert.Contains(saved, "REID-0001");
            StringAssert.Contains(saved, "\"scenario\": 5");
        }
    }
}
