/*
 * Reads user-defined colour patterns from CustomBitmaps.txt in the user data folder into one
 * shared static dictionary keyed by name. LoadCustomBitmaps clears the dictionary first, so each
 * call rebuilds it from the file. If the file is missing, it creates an empty one instead. Each
 * line gives a key between braces and three comma-separated byte values, from which a second,
 * darker colour is derived.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using Jallalin.MeldeRo.Package;
using WelleLia.FileControl;

namespace Jallalin.ZalnoZa.DataView.Helpers
{

    public static class CustomBitmaps
    {
        /// <summary>
        /// Public and mutable, so readers see whatever the last LoadCustomBitmaps call left in it.
        /// </summary>
        public static Dictionary<string, PatternInfo> UserDefinedPatterns = new Dictionary<string, PatternInfo>();
        public static void LoadCustomBitmaps()
        {
            UserDefinedPatterns.Clear();
            StreamReader sr = null;
            try
            {
                string pathToFile = FilePath.UserData + "CustomBitmaps.txt";
                if (File.Exists(pathToFile))
                {
                    sr = new StreamReader(FilePath.UserData + "CustomBitmaps.txt");
                    string line;
                    // Reading stops at the first empty line or at the end of the file, so entries
                    // after a blank line are never loaded.
                    while (!string.IsNullOrEmpty(line = sr.ReadLine()))
                    {
                        // A malformed line, such as one without braces, makes Substring throw, and
                        // the empty catch skips just that line.
                        try
                        {
                            int beginningOfRGB = line.IndexOf("{");
                            int endOfRGB = line.IndexOf("}");

                            string key = line.Substring(beginningOfRGB + 1, endOfRGB - beginningOfRGB - 1);
                            // The + 2 skips the "}" and one separator, so "{Sand} 200,180,90"
                            // gives "200,180,90".
                            string valueAsString = (line.Substring(endOfRGB + 2) ?? string.Empty);
                            string[] colorsAsStrings = valueAsString.Split(',');

                            byte color1, color2, color3;

                            if (!string.IsNullOrEmpty(key) && colorsAsStrings != null && colorsAsStrings.Length == 3 && 
                                byte.TryParse(colorsAsStrings[0], out color1) && byte.TryParse(colorsAsStrings[1], out color2) && byte.TryParse(colorsAsStrings[2], out color3) &&
                                color1 >= 0 && color2 >= 0 && color3 >=0)
                            {
                                byte color21, color22, color23;

                               
                                int AvgColor = (color1 + color2 + color3) / 3;
                            
                                // Each channel is lowered by 30. Below zero, 255 - (c - 30) is
                                // used instead, so for c = 10 this gives 275, which the byte cast
                                // wraps to 19.
                                color21 = (byte)((color1 - 30) >= 0 ? (color1 - 30) : 255 - (color1 - 30));
                                color22 = (byte)((color2 - 30) >= 0 ? (color2 - 30) : 255 - (color2 - 30));
                                color23 = (byte)((color3 - 30) >= 0 ? (color3 - 30) : 255 - (color3 - 30));

                                color21 = (byte)(color21 - AvgColor + AvgColor);
                                color22 = (byte)(color22 - AvgColor + AvgColor);
                                color23 = (byte)(color23 - AvgColor + AvgColor);

                                // When a key appears twice, the first line with that key wins.
                                if (!UserDefinedPatterns.ContainsKey(key))
                                {
                                    UserDefinedPatterns.Add(key, new PatternInfo(key, key, color1, color2, color3, color21, color22, color23, "Arial", 12, 1, 24, 16));
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // Closing right away releases the new file's handle.
                    File.CreateText(pathToFile).Close();
                }
            }

            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }

        }
    }
}
