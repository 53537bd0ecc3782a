// Stand-in for Telerik.Windows.Media.Imaging's ExportExtensions (Telerik UI for WPF, not served):
// renders an element with WPF's own RenderTargetBitmap and writes it with the given encoder.
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Media.Imaging
{
    public static class ExportExtensions
    {
        public static void ExportToImage(this FrameworkElement element, Stream stream, BitmapEncoder encoder)
        {
            var width = (int)System.Math.Max(1, System.Math.Ceiling(element.Width > 0 ? element.Width : element.ActualWidth));
            var height = (int)System.Math.Max(1, System.Math.Ceiling(element.Height > 0 ? element.Height : element.ActualHeight));
            element.Measure(new Size(width, height));
            element.Arrange(new Rect(0, 0, width, height));
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}
