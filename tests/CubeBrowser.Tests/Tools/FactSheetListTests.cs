using System.Linq;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Tools
{
    /// <summary>
    /// The fact sheets the main window's tab panel offers come from the stand-in data server's
    /// asset report list, which the start-up loader asks for.
    /// </summary>
    [TestClass]
    public class FactSheetListTests
    {
        [TestMethod]
        public void FactSheetsAreTheReportsTheServerLists()
        {
            TestLogin.StartProgram();

            var sheets = TabPanel.MainInstance.factSheetTypes;
            CollectionAssert.AreEqual(new[] { "Alpha Field report", "Beta Field report" }, sheets.Select(s => s.Name).ToArray());
            Assert.IsTrue(sheets.All(s => s.Cube == 1 && s.SplitItemId == 543 && s.Pregenerated));
            Assert.AreEqual("Alpha Field.txt", sheets[0].FileName);
        }
    }
}
