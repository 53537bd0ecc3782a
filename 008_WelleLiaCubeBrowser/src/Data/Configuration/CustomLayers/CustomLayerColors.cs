/*
 * Supplies a fixed palette of fifteen standard colors for custom layers, either as the whole array
 * or as one randomly picked entry.
 */
using System;
using System.Drawing;

namespace WelleLia.CubeBrowser.Data.Configuration.CustomLayers
{
    public class CustomLayerColors
    {
        public static Color[] GetColors()
        {
            return _colors;
        }
        private static readonly Random Rand = new Random();
        private static readonly Color[] _colors = new Color[]
            {Color.Black, Color.Blue, Color.Lime, Color.Cyan, Color.Red, Color.Fuchsia, Color.Yellow, Color.White, Color.Navy, Color.Green,Color.Teal,Color.Maroon, Color.Purple, Color.Olive, Color.Gray};
        
        public static Color GetRandomColor()
        {
            // The upper bound of Next is exclusive, so the index runs from 1 to 13: Black at 0 and
            // Gray at 14 are never returned.
            var value = Rand.Next(1, _colors.Length-1);
            return _colors[value];
        }
    }
}
