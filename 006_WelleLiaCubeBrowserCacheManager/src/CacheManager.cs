/*
 * Stops every running CubeBrowser process, clears its user data folder and can restart it from the
 * application folder. DeleteCache removes the folder's top-level files and then every subfolder
 * except "My files", which is kept with its contents.
 */
using System;
using System.Diagnostics;
using System.IO;
using WelleLia.FileControl;

namespace WelleLia.CubeBrowser.CacheManager
{
    public class CacheManager
    {
        private const string MY_FILES = "My files";
        private const string CUBEBROWSER_PROCESS_NAME = "CubeBrowser";

        public static void KillCubeBrowserProcess()
        {
            foreach (Process process in Process.GetProcessesByName(CUBEBROWSER_PROCESS_NAME))
            {
                process.Kill();
                // Waiting after Kill means the method returns only once each process has ended.
                process.WaitForExit();
            }
        }

        public static void DeleteCache()
        {
            // Trimming trailing backslashes keeps the subfolder FullName values free of a trailing
            // separator, which the long-path prefix below relies on.
            string trimmedPath = FilePath.UserData.TrimEnd('\\');

            DirectoryInfo userDataDirectory = new DirectoryInfo(trimmedPath);

            RemoveFilesFromDir(userDataDirectory);
            ExclusivelyRemoveSubDirectories(userDataDirectory, MY_FILES);
        }

        public static void StartCubeBrowser()
        {
            Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CUBEBROWSER_PROCESS_NAME));
        }

        private static void RemoveFilesFromDir(DirectoryInfo dir)
        {
            foreach (FileInfo file in dir.GetFiles())
            {
                // A file that cannot be deleted throws, which ends the loop and skips the
                // subfolder removal in DeleteCache.
                File.Delete(file.FullName);
            }
        }

        private static void ExclusivelyRemoveSubDirectories(DirectoryInfo dir, string nameToExclude)
        {
            foreach (DirectoryInfo subDir in dir.GetDirectories())
            {
                // The comparison is exact and case-sensitive, so only a folder named "My files"
                // with that casing survives.
                if (subDir.Name != nameToExclude)
                {
                    // On Windows the "\\?\" prefix lets the delete reach paths longer than MAX_PATH,
                    // which is why FullName must be absolute and free of a trailing separator. Other
                    // systems have no such prefix.
                    Directory.Delete((Path.DirectorySeparatorChar == '\\' ? "\\\\?\\" : "") + subDir.FullName, true);
                }
            }
        }
    }
}
