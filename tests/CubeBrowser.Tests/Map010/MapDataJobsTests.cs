using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.ArcGISMap.ViewModels;

namespace CubeBrowser.Tests.Map010
{
    /// <summary>What the map is given by the program: the folder the map is exported to.</summary>
    [TestClass]
    public class MapDataJobsTests
    {
        [TestMethod]
        public void MapExportFolderIsCreatedAndHoldsOnlyThisExportsPictures()
        {
            // The PowerPoint export passes UserData\MapExport, reads _MapExport.png there and places
            // every legend picture it finds in it.
            var folder = Path.Combine(SmallParts.TestUserData.Folder, "MapExport");
            Assert.AreEqual(Path.Combine(folder, "_MapExport.png"), MapViewModel.PrepareExportFolder(folder));
            Assert.IsTrue(Directory.Exists(folder));

            File.WriteAllText(Path.Combine(folder, "Legend2.png"), "an earlier export's size legend");
            MapViewModel.PrepareExportFolder(folder);
            Assert.AreEqual(0, Directory.GetFiles(folder).Length);
            Directory.Delete(folder);
        }
    }
}
