using System.IO;

namespace WelleLia.FileControl
{
    public class FileManager
    {
        #region file and path handling

        /// <summary>
        /// Does check if the path exists and if not will create it.
        /// Method will ensure all parent directories are created
        /// </summary>
        /// <param name="path">Path to check</param>
        public static void EnsurePathExists(string path)
        {


            // CreateDirectory already builds every missing parent, so the Exists check only skips
            // a call that would do nothing.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// moves a directory and its contents.
        /// notice the destination parent directory must exist.
        /// </summary>
        /// <param name="from">The directory to move</param>
        /// <param name="to">The destination directory path. notice the destination parent directory must exist.</param>
        public static void MoveDirectory(string from, string to)
        {
            var fromDir = new DirectoryInfo(from);
            var toDir = new DirectoryInfo(to);

            // Directory.Move only works within one volume, so matching root names take the fast
            // rename path; otherwise the tree is copied and then removed.
            if (fromDir.Root.Name == toDir.Root.Name)
            {
                Directory.Move(@from, to);
            }
            else
            {
                CopyDirectory(from, to);
                // The source is deleted only after every file has been copied, so a failed copy
                // leaves the original intact.
                DeleteDirectory(from);
            }                
        }

        /// <summary>
        /// Copies a directory and its contents into the destination path. 
        /// See http://msdn.microsoft.com/en-us/library/bb762914.aspx
        /// </summary>
        /// <param name="from">The directory to copy.</param>
        /// <param name="to">The destination directory. notice the destination parent directory must exist.</param>
        public static void CopyDirectory(string from, string to)
        {
            DirectoryInfo dir = new DirectoryInfo(from);
            // Only the immediate destination folder is created here; a missing parent of it still
            // has to exist beforehand.
            if (!Directory.Exists(to))
            {
                Directory.CreateDirectory(to);
            }

            foreach (DirectoryInfo dirInfo in dir.GetDirectories())
            {
                // Subfolders are copied before the files of this level; each recursive call
                // creates its own target folder, so nesting depth is unlimited apart from the
                // stack.
                CopyDirectory(from + "\\" + dirInfo.Name, to + "\\" + dirInfo.Name);
            }

            foreach (FileInfo fileInfo in dir.GetFiles())
            {
                // File.Copy with overwrite throws on a read-only target, so that flag is cleared
                // on any existing file first.
                if (File.Exists(to + "\\" + fileInfo.Name))
                {
                    FileAttributes attributes = File.GetAttributes(to + "\\" + fileInfo.Name);
                    attributes &= ~FileAttributes.ReadOnly;
                    File.SetAttributes(to + "\\" + fileInfo.Name, attributes);
                }

                File.Copy(from + "\\" + fileInfo.Name, to + "\\" + fileInfo.Name, true);
            }
        }

        /// <summary>
        /// Deletes a directory and its contents.
        /// </summary>
        /// <param name="path">The folder to delete.</param>
        public static void DeleteDirectory(string path)
        {
            // Recursive delete; throws if the folder is missing or a file in it is locked or
            // read-only.
            Directory.Delete(path, true);
        }
        #endregion
    }
}
