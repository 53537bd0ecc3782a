using System.IO;

namespace WelleLia.FileControl
{
    /// <summary>
    /// Whole-file reads and writes that share the file with other readers and writers, so a cache
    /// file that another process holds open can still be read or replaced.
    /// </summary>
    public static class FileExtensions
    {
        public static byte[] ReadAllBytes(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                var data = new byte[stream.Length];
                int read = 0;
                while (read < data.Length)
                {
                    int n = stream.Read(data, read, data.Length - read);
                    if (n == 0) throw new EndOfStreamException(path);
                    read += n;
                }
                return data;
            }
        }

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }
    }
}
