/*
 * Checks FileControl's path helpers and directory operations under the test user data folder:
 * where UserData points, combining paths into it, copying a tree over existing files, and moving a
 * tree.
 */
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.FileControl;

namespace CubeBrowser.Tests.SmallParts
{
    [TestClass]
    public class FileControlTests
    {
        [TestMethod]
        public void UserDataComesFromIniAndIsCreated()
        {
            // UserData ends with a backslash, so combining relies on that separator.
            Assert.AreEqual(TestUserData.Folder + "\\", FilePath.UserData);
            Assert.IsTrue(Directory.Exists(TestUserData.Folder));

            File.WriteAllText(FilePath.CombineUserData("note.txt"), "x");
            Assert.IsTrue(File.Exists(Path.Combine(TestUserData.Folder, "note.txt")));
        }

        [TestMethod]
        public void CopyDirectoryCopiesTreeAndOverwritesReadOnlyFile()
        {
            string from = FilePath.CombineUserData("copyFrom");
            string to = FilePath.CombineUserData("copyTo");
            Directory.CreateDirectory(Path.Combine(from, "sub"));
            File.WriteAllText(Path.Combine(from, "a.txt"), "new");
            File.WriteAllText(Path.Combine(from, "sub", "b.txt"), "b");
            Directory.CreateDirectory(to);
            File.WriteAllText(Path.Combine(to, "a.txt"), "old");
            // The target's a.txt is read-only and holds "old". The copy must still replace its
            // contents with "new".
            File.SetAttributes(Path.Combine(to, "a.txt"), FileAttributes.ReadOnly);

            FileManager.CopyDirectory(from, to);

            Assert.AreEqual("new", File.ReadAllText(Path.Combine(to, "a.txt")));
            Assert.AreEqual("b", File.ReadAllText(Path.Combine(to, "sub", "b.txt")));
        }

        [TestMethod]
        public void MoveDirectoryMovesTree()
        {
            string from = FilePath.CombineUserData("moveFrom");
            string to = FilePath.CombineUserData("moveTo");
            Directory.CreateDirectory(Path.Combine(from, "sub"));
            File.WriteAllText(Path.Combine(from, "sub", "c.txt"), "c");

            FileManager.MoveDirectory(from, to);

            Assert.IsFalse(Directory.Exists(from));
            // The nested "sub" folder and its file arrive under the target, and the source folder
            // no longer exists.
            Assert.AreEqual("c", File.ReadAllText(Path.Combine(to, "sub", "c.txt")));
        }
    }
}
