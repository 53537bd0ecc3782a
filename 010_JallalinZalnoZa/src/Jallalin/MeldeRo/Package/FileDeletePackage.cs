/*
 * Receives a list of file names and, for each one, creates an empty file at the same relative path
 * under a fresh ToDelete folder beside the executable. The folder is emptied first, and every path
 * is checked by ResolveInside before anything is written.
 */
using System;
using System.Linq;
using Jallalin.MeldeRo.Package;   
using System.IO;
using System.Windows.Forms;

namespace Jallalin.MeldeRo.Package
{
    class FileDeletePackage : CubePackage
    {
        public FileDeletePackage(byte[] input)
        {
            string applicationPath = Application.StartupPath + @"\ToDelete";
            // Delete any mess from a prior install...
            if (Directory.Exists(applicationPath))
            {
                Directory.Delete(applicationPath, true);
            }
            Directory.CreateDirectory(applicationPath);

            ByteReader reader = new ByteReader(input);
            reader.ReadByte();
            while (reader.HasNext())
            {
                // Names are appended directly to the folder path, so they must start with a
                // backslash; a name with no backslash makes Substring(0, -1) throw
                // ArgumentOutOfRangeException, which is not caught here.
                string fileName = reader.ReadString();
                string base_path = fileName.Substring(0, fileName.LastIndexOf(@"\"));
                string target = ResolveInside(applicationPath, fileName);
                if (target == null)
                {
                    continue;
                }
                string targetFolder = Path.GetDirectoryName(target);
                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }
                if (File.Exists(target))
                {
                    // Remove read only attribute...
                    FileAttributes attributes = File.GetAttributes(target);
                    attributes = attributes & ~FileAttributes.ReadOnly;
                    File.SetAttributes(target, attributes);
                }
                File.WriteAllText(target, "");
            }
        }

        /// <summary>
        /// Joins the two by plain concatenation, normalizes the result with GetFullPath and returns
        /// it only if it lies under the base folder, else null: with base C:\App\ToDelete,
        /// \sub\a.dll gives C:\App\ToDelete\sub\a.dll, while \..\a.dll gives C:\App\a.dll and is
        /// rejected.
        /// </summary>
        private static string ResolveInside(string baseFolder, string relativePath)
        {
            string root = Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops a sibling folder such as ToDeleteX from passing the
                // prefix test.
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(baseFolder + relativePath);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
    }
}
