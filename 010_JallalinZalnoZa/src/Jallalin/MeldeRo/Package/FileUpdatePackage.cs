/*
 * Receives a set of files and writes them to disk. Names starting with ZalnoZaUpdate, with or
 * without a leading backslash, go straight into the application folder; all others go under a
 * fresh ToInstall folder with their subfolders recreated. Each entry is a terminated name, an int
 * length and that many bytes. ResolveInside confines every target to its base folder, and any
 * exception stops the remaining entries and shows a message about write access.
 */
using System;
using System.Linq;
using Jallalin.MeldeRo.Package;   
using System.IO;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Feedback;

namespace Jallalin.MeldeRo.Package
{
    class FileUpdatePackage : CubePackage
    {
        public FileUpdatePackage(byte[] input)
        {
            try
            {
                string applicationPath = Application.StartupPath + @"\ToInstall";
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
                    string fileName = reader.ReadString();
                    // The bytes are read before the name is checked, so an entry skipped below
                    // still moves the reader on to the next entry.
                    int length = reader.ReadInt();

                    byte[] data = new byte[length];

                    for (int i = 0; i < length; i++)
                    {
                        data[i] = reader.ReadByte();
                    }

                    // This name has no leading backslash, so one is added before joining it with
                    // the startup path.
                    if (fileName.StartsWith("ZalnoZaUpdate"))
                    {
                        string target = ResolveInside(Application.StartupPath, @"\" + fileName);
                        if (target == null)
                        {
                            continue;
                        }
                        // Read-only is cleared first because File.WriteAllBytes throws
                        // UnauthorizedAccessException on a read-only file.
                        if (File.Exists(target))
                        {
                            // Remove read only attribute...
                            FileAttributes attributes = File.GetAttributes(target);
                            attributes = attributes & ~FileAttributes.ReadOnly;
                            File.SetAttributes(target, attributes);
                        }
                        File.WriteAllBytes(target, data);
                    }
                    else if (fileName.StartsWith(@"\ZalnoZaUpdate"))
                    {
                        // This name already begins with a backslash, so it joins the startup path
                        // as it is.
                        string target = ResolveInside(Application.StartupPath, fileName);
                        if (target == null)
                        {
                            continue;
                        }
                        if (File.Exists(target))
                        {
                            // Remove read only attribute...
                            FileAttributes attributes = File.GetAttributes(target);
                            attributes = attributes & ~FileAttributes.ReadOnly;
                            File.SetAttributes(target, attributes);
                        }
                        File.WriteAllBytes(target, data);
                    }
                    else
                    {
                        // Other names must contain a backslash, or Substring throws and the catch
                        // below ends the whole update.
                        string base_path = fileName.Substring(0, fileName.LastIndexOf(@"\"));
                        string target = ResolveInside(applicationPath, fileName);
                        if (target == null)
                        {
                            continue;
                        }
                        // Subfolders taken from the name are created inside ToInstall before
                        // writing.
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
                        File.WriteAllBytes(target, data);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is reported first and the user is told afterwards; entries after the
                // failing one are not written.
                ErrorCatcher.FeedBackException(ex, null, false);
                MessageBox.Show("You need write access to the folder where the application is installed to perform update.");
            }
        }

        /// <summary>
        /// The same containment check as in FileDeletePackage: plain concatenation, GetFullPath,
        /// then a case-insensitive prefix test against the base folder with a trailing separator,
        /// returning null when the path leaves that folder.
        /// </summary>
        private static string ResolveInside(string baseFolder, string relativePath)
        {
            string root = Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(baseFolder + relativePath);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? fullPath : null;
        }
    }
}
