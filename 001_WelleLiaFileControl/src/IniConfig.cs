using System;
using System.Collections.Generic;

namespace WelleLia.FileControl
{
    /// <summary>
    /// IniConfig is an easy to use method for getting configuration from configuration.ini.
    /// "configuration.ini" is stored in same folder as program executable.
    /// </summary>
    public static class IniConfig
    {

        static object locker = new object();
        static Dictionary<string, string> lookup = null;

        /// <summary>
        /// Returns the configration value for a given key.
        /// Store keys and values in configuration.ini - one per line (example:key=value).
        /// configuration.ini is stored in same folder as program executable.
        /// </summary>
        /// <param name="key">The key in configuration.ini to lookup.</param>
        public static string Get(string key)
        {
            lock (locker)
            {
                // The file is read once under the lock; a missing file yields an empty table, so
                // every key returns null.
                if (lookup == null)
                {
                    lookup = new Dictionary<string, string>();
                    string file = FilePath.CombineProgramFolder("configuration.ini");
                    if (System.IO.File.Exists(file))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(file))
                        {
                            // Only the text between the first and second '=' is kept, so a value
                            // containing '=' is cut short there; lines without '=' are ignored.
                            var parts = line.Split('=');
                            if (parts.Length > 1)
                            {
                                // A later line with the same key overwrites an earlier one, and
                                // keys are case-sensitive.
                                lookup[parts[0].Trim()] = parts[1].Trim();
                            }
                        }
                    }
                }

                var res = (string)null;
                return lookup.TryGetValue(key, out res) ? res : null;
            }
        }


    }
}
