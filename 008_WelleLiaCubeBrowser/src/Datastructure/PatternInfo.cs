using System;

namespace WelleLia.CubeBrowser.Datastructure
{
    /// <summary>
    /// How one member is drawn in charts and maps: the text shown in its pattern, the text and
    /// background colours, the font and the tile size. A pattern may be tied to a split item and
    /// a cube group, so several patterns can share one name.
    /// </summary>
    [Serializable]
    public class PatternInfo
    {
        public string Name { get; set; }
        public string ShowName { get; set; }

        public byte RedText { get; set; }
        public byte GreenText { get; set; }
        public byte BlueText { get; set; }

        public byte RedBackground { get; set; }
        public byte GreenBackground { get; set; }
        public byte BlueBackground { get; set; }

        public string FontName { get; set; }
        public int FontSize { get; set; }
        public int FontStyle { get; set; }
        public int Height { get; set; }
        public int WhiteSpace { get; set; }

        public string SplitItemName { get; set; }
        public int? CubeGroupId { get; set; }

        /// <summary>
        /// False for a pattern made from the name alone, which carries no colours or font.
        /// </summary>
        public bool InfoExists { get; private set; }

        /// <summary>
        /// Key that tells apart patterns sharing a name: name, split item and cube group.
        /// </summary>
        public string UniqueIdentifier
        {
            get { return Name + "|" + SplitItemName + "|" + (CubeGroupId.HasValue ? CubeGroupId.Value.ToString() : ""); }
        }

        public PatternInfo()
        {
            SplitItemName = string.Empty;
            InfoExists = true;
        }

        public PatternInfo(string name, string showName)
        {
            Name = name;
            ShowName = showName;
            SplitItemName = string.Empty;
            InfoExists = false;
        }

        public PatternInfo(string name, string showName, byte redText, byte greenText, byte blueText, byte redBackground, byte greenBackground, byte blueBackground, string fontName, int fontSize, int fontStyle, int height, int whiteSpace)
            : this(name, showName, redText, greenText, blueText, redBackground, greenBackground, blueBackground, fontName, fontSize, fontStyle, height, whiteSpace, string.Empty, null)
        {
        }

        public PatternInfo(string name, string showName, byte redText, byte greenText, byte blueText, byte redBackground, byte greenBackground, byte blueBackground, string fontName, int fontSize, int fontStyle, int height, int whiteSpace, string splitItemName, int? cubeGroupId)
        {
            Name = name;
            ShowName = showName;
            RedText = redText;
            GreenText = greenText;
            BlueText = blueText;
            RedBackground = redBackground;
            GreenBackground = greenBackground;
            BlueBackground = blueBackground;
            FontName = fontName;
            FontSize = fontSize;
            FontStyle = fontStyle;
            Height = height;
            WhiteSpace = whiteSpace;
            SplitItemName = splitItemName ?? string.Empty;
            CubeGroupId = cubeGroupId;
            InfoExists = true;
        }

        public PatternInfo Clone()
        {
            return (PatternInfo)MemberwiseClone();
        }

        /// <summary>
        /// True when both draw the same: same texts, colours, font and tile size.
        /// </summary>
        public bool IsMatch(PatternInfo other)
        {
            return other != null
                && Name == other.Name && ShowName == other.ShowName
                && RedText == other.RedText && GreenText == other.GreenText && BlueText == other.BlueText
                && RedBackground == other.RedBackground && GreenBackground == other.GreenBackground && BlueBackground == other.BlueBackground
                && FontName == other.FontName && FontSize == other.FontSize && FontStyle == other.FontStyle
                && Height == other.Height && WhiteSpace == other.WhiteSpace
                && InfoExists == other.InfoExists;
        }
    }
}
