/*
 * Loads user-defined patterns from CustomBitmaps.txt in the user data folder into the static
 * UserDefinedPatterns map, replacing its contents. Each line gives a pattern name between braces
 * and then, starting two characters after the closing brace, three comma-separated byte values. A
 * background color is derived from those values, and a PatternInfo with fixed font and size
 * settings is stored under the name. If the file is absent, an empty one is created and the map
 * stays empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelleLia.CubeBrowser.Datastructure;
using WelleLia.FileControl;

namespace WelleLia.CubeBrowser.Helpers
{
    public static class CustomBitmaps
    {
        public static Dictionary<string, PatternInfo> UserDefinedPatterns = new Dictionary<string, PatternInfo>();

        public static void LoadCustomBitmaps()
        {
            UserDefinedPatterns.Clear();
            StreamReader sr = null;

            try
            {
                string fileName = FilePath.UserData + "CustomBitmaps.txt";

                if (File.Exists(fileName))
                {
                    sr = new StreamReader(fileName);
                    string line;
                    // Reading stops at end of file or at the first empty line, so any lines after
                    // a blank one are ignored.
                    while ((line = sr.ReadLine()) != null && !string.IsNullOrEmpty(line))
                    {
                        try
                        {
                            // A line with no closing brace, or one that ends right after it, makes
                            // Substring throw. The catch below skips that line and goes on to the
                            // next.
                            var fbi = line.IndexOf("{");
                            var fci = line.IndexOf("}");
                            var f = line.Substring(fbi + 1, fci - fbi - 1);
                            var rgbStr = (line.Substring(fci + 2) ?? "").Split(',');
                            // Lines with an empty name, or with a count of values other than
                            // three, are skipped.
                            if (string.IsNullOrEmpty(f) || rgbStr == null || rgbStr.Length != 3)
                                continue;

                            byte r;
                            // Values that are not numbers or fall outside 0 to 255 fail TryParse,
                            // and their line is skipped.
                            if (!byte.TryParse(rgbStr[0], out r))
                                continue;

                            byte g;
                            if (!byte.TryParse(rgbStr[1], out g))
                                continue;

                            byte b;
                            if (!byte.TryParse(rgbStr[2], out b))
                                continue;

                            if (r < 0 || g < 0 || b < 0)
                                continue;

                            byte backR, backG, backB;
                            var ave = (r + g + b) / 3;
                            // Each background channel is the value minus 30. Below 30 it becomes
                            // 285 minus the value, wrapped into a byte, e.g. 10 gives 275, stored
                            // as 19.
                            backR = (byte)(r - 30 >= 0 ? r - 30 : 255 - (r - 30));
                            backG = (byte)(g - 30 >= 0 ? g - 30 : 255 - (g - 30));
                            backB = (byte)(b - 30 >= 0 ? b - 30 : 255 - (b - 30));
                            backR = (byte)(backR - ave + ave);
                            backG = (byte)(backG - ave + ave);
                            backB = (byte)(backB - ave + ave);

                            // When a name appears more than once, the first valid line wins.
                            if (!UserDefinedPatterns.ContainsKey(f))
                                UserDefinedPatterns.Add(f, new PatternInfo(f, f, r, g, b, backR, backG, backB, "Arial", 12, 1, 24, 16, "", null));
                        }
                        catch
                        {

                        }
                    }
                }
                else
                {
                    // The new file is created and closed at once, so a later load finds it.
                    File.CreateText(fileName).Close();
                }
            }
            finally
            {
                // Errors outside the per-line catch, such as a failure to open the file, reach the
                // caller, but the reader is still closed.
                if (sr != null)
                    sr.Close();
            }
        }

    }
}
