// Stand-in for Esri.ArcGISRuntime.Symbology (ArcGIS Runtime SDK for .NET, not served): symbol and
// renderer settings held as plain objects; nothing is drawn.
using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Esri.ArcGISRuntime.UI;

namespace Esri.ArcGISRuntime.Symbology
{
    /// <summary>
    /// Symbols here only hold their settings: ToJson gives just the type name and FromJson always
    /// throws, whereas ArcGIS Runtime writes and reads full symbol JSON.
    /// </summary>
    public enum SimpleLineSymbolStyle { Solid, Dash, Dot, Null }
    public enum SimpleMarkerSymbolStyle { Circle, Square, Diamond, Triangle, Cross, X }
    public enum SimpleFillSymbolStyle { Solid, Null }

    public abstract class Symbol
    {
        /// <summary>A plain JSON naming the symbol type (this stand-in keeps no symbol layers).</summary>
        public string ToJson() => "{\"type\":\"" + GetType().Name + "\"}";

        public static Symbol FromJson(string json)
            => throw new NotSupportedException("The map stand-in reads no symbol JSON.");
    }

    public class SimpleLineSymbol : Symbol
    {
        public SimpleLineSymbolStyle Style { get; set; }
        public Color Color { get; set; }
        public double Width { get; set; }
    }

    public class SimpleMarkerSymbol : Symbol
    {
        public SimpleMarkerSymbolStyle Style { get; set; }
        public Color Color { get; set; }
        public double Size { get; set; }
        public SimpleLineSymbol Outline { get; set; }
    }

    public class SimpleFillSymbol : Symbol
    {
        public SimpleFillSymbolStyle Style { get; set; }
        public Color Color { get; set; }
        public SimpleLineSymbol Outline { get; set; }
    }

    public class PictureMarkerSymbol : Symbol
    {
        public PictureMarkerSymbol(RuntimeImage image) { Image = image; }
        public PictureMarkerSymbol(Uri uri) { Uri = uri; }

        public RuntimeImage Image { get; }
        public Uri Uri { get; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>Takes the picture from the stream's start.</summary>
        public static Task<PictureMarkerSymbol> CreateAsync(Stream stream)
        {
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            return Task.FromResult(new PictureMarkerSymbol(new RuntimeImage(copy.ToArray())));
        }
    }

    public abstract class Renderer
    {
    }

    public class SimpleRenderer : Renderer
    {
        public SimpleRenderer(Symbol symbol) { Symbol = symbol; }
        public Symbol Symbol { get; set; }
    }
}
