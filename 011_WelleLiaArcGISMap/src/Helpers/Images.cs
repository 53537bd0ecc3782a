/*
 * Image helpers spanning WPF and GDI+: ResizeImage renders a WPF ImageSource into a fixed-size
 * bitmap frame, while the System.Drawing methods convert between images and PNG bytes, crop around
 * the centre, and scale with the aspect ratio kept, with an optional fill mode and one colour
 * turned transparent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WelleLia.ArcGISMap.Helpers
{
	public static class Images
	{
		public static BitmapFrame ResizeImage(this ImageSource source, System.Drawing.Size size, int margin = 0)
		{
			// The image is inset by margin on every side, e.g. size 64x64 with margin 4 draws it
			// at (4,4) as 56x56; a margin of more than half a side gives a negative width, which
			// Rect rejects with an exception.
			var rect = new Rect(margin, margin, size.Width - margin * 2, size.Height - margin * 2);

			var group = new DrawingGroup();
			RenderOptions.SetBitmapScalingMode(group, BitmapScalingMode.HighQuality);
			group.Children.Add(new ImageDrawing(source, rect));

			var drawingVisual = new DrawingVisual();
			using (var drawingContext = drawingVisual.RenderOpen())
				drawingContext.DrawDrawing(group);

			// Rendered at 96 DPI so one device-independent unit is one pixel and the rect above
			// lines up with the bitmap's pixels.
			var target = new RenderTargetBitmap(size.Width, size.Height, 96, 96, PixelFormats.Default);
			target.Render(drawingVisual);

			return BitmapFrame.Create(target);
		}

		/// <summary>   
		/// Convert Byte[] to Image   
		/// </summary>   
		public static Image ToImage(this Byte[] byteArrayIn)
		{
			// GDI+ requires the stream to stay open for the Image's lifetime, so the stream
			// is not disposed here.
			var ms = new MemoryStream(byteArrayIn);
			return Image.FromStream(ms);
		}

		/// <summary>   
		/// Convert Image to Byte[]   
		/// </summary>   
		public static byte[] ToByteArray(this Image img)
		{
			using (var stream = new MemoryStream())
			{
				// Always encodes as PNG, whatever format the image was loaded from.
				img.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}

		public static Bitmap Crop(this Image image, System.Drawing.Size size)
		{
			Bitmap croppedBitmap = new Bitmap(size.Width, size.Height, image.PixelFormat);
			croppedBitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

			int halfImageWidth = image.Width / 2;
			int halfImageHeight = image.Height / 2;

			int halfCroppedBitmapWidth = size.Width / 2;
			int halfCroppedBitmapHeight = size.Height / 2;

			// Source rect centred on the image, e.g. a 100x80 image cropped to 40x40 reads from
			// (30,20); the result keeps the source pixel format and resolution.
			var rect = new Rectangle(halfImageWidth - halfCroppedBitmapWidth,
				halfImageHeight - halfCroppedBitmapHeight,
				size.Width,
				size.Height);

			using (Graphics gfx = Graphics.FromImage(croppedBitmap))
			{
				gfx.SmoothingMode = SmoothingMode.AntiAlias;
				gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
				gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
				gfx.DrawImage(image, 0, 0, rect, GraphicsUnit.Pixel);
			}
			return croppedBitmap;
		}

		public static Bitmap ResizeWithAspectRatio(this Image image, int width, int height, bool needToFill)
		{
			var imgWidth = image.Width;
			var imgHeight = image.Height;

			var xPosition = 0;
			var yPosition = 0;

			float nPercent;
			float nPercentW = width / (float)imgWidth;
			float nPercentH = height / (float)imgHeight;
			if (!needToFill)
			{
				// Fit mode takes the smaller scale so the whole image lies inside the target, e.g.
				// 200x100 into 50x50 gives 0.25 and a 50x25 result.
				nPercent = nPercentH < nPercentW ? nPercentH : nPercentW;
			}
			else
			{
				// Fill mode takes the larger scale, at most 1, and centres any overflow with a
				// negative offset; e.g. 200x100 into 50x50 gives scale 0.5 and x offset -25.
				if (nPercentH > nPercentW)
				{
					nPercent = Math.Min(nPercentH, 1f);
					xPosition = (int)Math.Round(Math.Min(0f, width - imgWidth * nPercent) / 2);
				}
				else
				{
					nPercent = Math.Min(nPercentW, 1f);
					yPosition = (int)Math.Round(Math.Min(0f, height - imgHeight * nPercent) / 2);
				}
			}

			// Caps the scale so an image is never enlarged past its own size.
			if (nPercent > 1)
				nPercent = 1;

			int destWidth = (int)Math.Round(imgWidth * nPercent);
			int destHeight = (int)Math.Round(imgHeight * nPercent);

			// The bitmap is clipped to the target size, so in fill mode the overflow drawn at a
			// negative offset is cut off.
			var destImage = new Bitmap(destWidth <= width ? destWidth : width, destHeight < height ? destHeight : height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

			using (var g = Graphics.FromImage(destImage))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.CompositingQuality = CompositingQuality.HighQuality;

				g.DrawImage(image,
					new Rectangle(xPosition, yPosition, destWidth, destHeight),
					new Rectangle(0, 0, imgWidth, imgHeight),
					GraphicsUnit.Pixel);
			}

			var transparent = destImage.GetPixel(0, 0); // The transparent color has the same value as the top-left pixel
			destImage.MakeTransparent(transparent);

			return destImage;
		}
	}
}
