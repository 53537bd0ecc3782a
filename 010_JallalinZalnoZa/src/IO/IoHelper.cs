/*
 * Writes a byte array to a file path, creating the parent directory first if it is missing; the
 * synchronous and asynchronous methods take the same steps.
 */
using System.IO;
using System.Threading.Tasks;

namespace Jallalin.ZalnoZa.IO
{
    public class IoHelper
    {
        public static void SaveCubeBrowserSystemFile(byte[] fileContent, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            // GetDirectoryName gives an empty string for a bare file name, so no directory is
            // created and the relative path is used as is.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // FileMode.Create replaces any existing file, so afterwards the file holds exactly
            // fileContent.
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                fs.Write(fileContent, 0, fileContent.Length);
            }
        }

        public static async Task SaveCubeBrowserSystemFileAsync(byte[] fileContent, string filePath)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                await fs.WriteAsync(fileContent, 0, fileContent.Length);
            }
        }
    }
}
