/*
 * Fills the test user data folder with a kept "My files" file, a nested cubes folder and a loose
 * file. It runs CacheManager.DeleteCache and expects only "My files" to remain.
 */
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.CubeBrowser.CacheManager;

namespace CubeBrowser.Tests.SmallParts
{
    [TestClass]
    public class CacheManagerTests
    {
        [TestMethod]
        public void DeleteCacheKeepsOnlyMyFiles()
        {
            string root = TestUserData.Folder;
            Directory.CreateDirectory(Path.Combine(root, "My files"));
            File.WriteAllText(Path.Combine(root, "My files", "keep.txt"), "k");
            Directory.CreateDirectory(Path.Combine(root, "cubes", "deep"));
            File.WriteAllText(Path.Combine(root, "cubes", "deep", "c.bin"), "c");
            File.WriteAllText(Path.Combine(root, "cache.bin"), "c");

            // The cache manager closes the program first; this run's program keeps its SystemFiles.
            string system = Path.Combine(root, "SystemFiles"), aside = root + "-SystemFiles";
            // SystemFiles is moved beside the root folder, out of DeleteCache's reach. The finally
            // block moves it back even if DeleteCache throws.
            if (Directory.Exists(system)) Directory.Move(system, aside);
            try { CacheManager.DeleteCache(); }
            finally { if (Directory.Exists(aside)) Directory.Move(aside, system); }

            Assert.IsTrue(File.Exists(Path.Combine(root, "My files", "keep.txt")));
            Assert.IsFalse(Directory.Exists(Path.Combine(root, "cubes")));
            Assert.IsFalse(File.Exists(Path.Combine(root, "cache.bin")));
        }
    }
}
