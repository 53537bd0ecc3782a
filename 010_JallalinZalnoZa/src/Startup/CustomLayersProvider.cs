/*
 * Stores one custom layers configuration in a binary file at the path given at construction. The
 * file holds a 32-bit length prefix followed by that many bytes of BinaryFormatter output. Saving
 * overwrites the file. Loading reads the prefix, deserializes exactly that block, and returns null
 * when the file is missing or the stored object is not a CustomLayersConfiguration.
 */
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Jallalin.ZalnoZa.Startup
{
    public class CustomLayersProvider : ICustomLayersPovider
    {
        private readonly string path;

        public CustomLayersProvider(string pathToLayersBin)
        {
            path = pathToLayersBin;
        }

        #region ICustomLayersPovider

        public CustomLayersConfiguration LoadCustomLayersConfiguration()
        {
            if (!File.Exists(path))
            {
                return null;
            }

            using (var stream = File.OpenRead(path))
            {
                CustomLayersConfiguration result = null;

                BinaryFormatter formatter = new BinaryFormatter();
                var br = new BinaryReader(stream);
                // This is the length prefix written by Save. If the file is shorter, ReadBytes
                // returns fewer bytes and deserialization of the cut block fails.
                int length = br.ReadInt32();

                using (MemoryStream ms = new MemoryStream(br.ReadBytes(length)))
                {
                    var obj = formatter.Deserialize(ms);
                    if (obj is CustomLayersConfiguration)
                    {
                        result = obj as CustomLayersConfiguration;
                    }

                    return result;
                }
            }
        }

        public void SaveCustomLayersConfiguration(CustomLayersConfiguration customLayersConfiguration)
        {
            // A null configuration leaves any existing file untouched.
            if (customLayersConfiguration == null)
            {
                return;
            }

            // FileMode.Create truncates an existing file; closing binwr also closes this stream.
            var fs = new FileStream(path, FileMode.Create, FileAccess.Write);
            var binwr = new BinaryWriter(fs);

            BinaryFormatter formatter = new BinaryFormatter();

            using (MemoryStream ms = new MemoryStream())
            {
                formatter.Serialize(ms, customLayersConfiguration);
                // The prefix lets Load read back exactly the serialized block.
                binwr.Write((int)ms.Length);
                binwr.Write(ms.ToArray());
                binwr.Close();
            }
        }

        #endregion ICustomLayersPovider
    }
}
