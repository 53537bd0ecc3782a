using System;
using System.IO;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.SmallParts
{
    /// <summary>
    /// Points FilePath.UserData at a fresh temp folder for the whole test run, through the
    /// UserDataPath key of configuration.ini beside the test assembly (read once per process).
    /// </summary>
    [TestClass]
    public class TestUserData
    {
        public static string Folder { get; private set; }

        [AssemblyInitialize]
        public static void Init(TestContext context)
        {
            Folder = Path.Combine(Path.GetTempPath(), "CubeBrowser.Tests-" + Guid.NewGuid().ToString("N"));
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuration.ini"),
                "UserDataPath=" + Folder + Environment.NewLine);
        }

        [AssemblyCleanup]
        public static void Cleanup()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }
}
