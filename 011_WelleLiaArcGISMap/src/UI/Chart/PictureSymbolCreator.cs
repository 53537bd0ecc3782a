/*
 * Produces map symbols from a single image file at ImageUri instead of drawing a chart.
 * CreateMapSymbol returns one Image per distinct width and keeps it as a cache key with no symbol
 * yet. GeneratePictureSymbol fills in that key's PictureMarkerSymbol the first time it is asked,
 * so later points of the same width reuse both the Image and the symbol. Changing ImageUri empties
 * the cache.
 */
using WelleLia.ArcGISMap.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Esri.ArcGISRuntime.Symbology;

namespace WelleLia.ArcGISMap.UI.Chart
{
    public class PictureSymbolCreator : MapSymbolCreator
    {
        /// <summary>
        /// Keys are the Image elements themselves, compared by reference; a null value means the
        /// image exists but has no symbol yet.
        /// </summary>
        private readonly Dictionary<Image, PictureMarkerSymbol> _imageSymbolCache =
            new Dictionary<Image, PictureMarkerSymbol>();

        private Uri _imageUri;

        public Uri ImageUri
        {
            get => _imageUri;
            set
            {
                // Clearing only on a real change keeps cached images when the same Uri is assigned
                // again.
                if (_imageUri != value)
                {
                    _imageSymbolCache.Clear();
                    _imageUri = value;
                }
            }
        }

        public override FrameworkElement CreateMapSymbol(MapDataPoint dataPoint, double max = 0)
        {
            // A null PointWidth gives width 0, so all such points share one zero-width Image.
            var width = dataPoint.PointWidth ?? 0;

            // These images are stored in memory as bitmaps and can be reused if width is the same.
            if (_imageSymbolCache.Keys.Any(img => img.Width.Equals(width)))
                return _imageSymbolCache.Keys.First(img => img.Width.Equals(width));
            // OnLoad reads the whole file during EndInit, and Freeze makes the bitmap read-only so
            // it can be shared by every point of this width.
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CreateOptions = BitmapCreateOptions.DelayCreation;
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            // Decoding at the display width keeps memory small; e.g. a width of 12.7 decodes at 12
            // pixels but displays at 12.7, stretched by Stretch.Fill.
            bitmapImage.DecodePixelWidth = (int) width;
            bitmapImage.DecodePixelHeight = (int) width;
            bitmapImage.UriSource = ImageUri;
            bitmapImage.EndInit();
            bitmapImage.Freeze();

            var image =
                new Image
                {
                    Source = bitmapImage,
                    Width = width,
                    Height = width,
                    Stretch = Stretch.Fill
                };

            // A null placeholder is stored here, and GeneratePictureSymbol replaces it later.
            _imageSymbolCache.Add(image, null);
            return image;
        }

        /// <summary>
        /// Left empty because an Image needs no chart layout before export.
        /// </summary>
        public override void RenderMapSymbol(FrameworkElement chartElement)
        {
        }

        public override PictureMarkerSymbol GeneratePictureSymbol(FrameworkElement chartElement)
        {
            PictureMarkerSymbol symbol = null;
            try
            {
                if (!(chartElement is Image))
                    throw new NotSupportedException($"Only supported {nameof(chartElement)} of type {typeof(Image)}.");
                var image = (Image) chartElement;
                var source = (BitmapImage)image.Source;
                // A symbol is encoded only when the image is unknown or still has the null
                // placeholder, and the result is cached under the same image.
                if (!_imageSymbolCache.TryGetValue(image, out symbol) || symbol == null)
                {
                    var bitmapEncoder = new PngBitmapEncoder();
                    bitmapEncoder.Frames.Add(BitmapFrame.Create(source));

                    using (var stream = new MemoryStream())
                    {
                        bitmapEncoder.Save(stream);
                        stream.Position = 0;

                        symbol = PictureMarkerSymbol.CreateAsync(stream).Result;
                        _imageSymbolCache[image] = symbol;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including the NotSupportedException for a non-Image element, ends
                // here and returns the symbol found so far, which may be null.
                return symbol;
            }

            return symbol;
        }
    }
}
