using System.Drawing;
using System.IO;

namespace Jallalin.ZalnoZa.Properties
{
	/// <summary>
	/// The program's images and icons. The art is not part of the sources: each one is a blank
	/// (transparent) placeholder of the size its form expects, made here in code. Like designer
	/// resources, every image access returns a new object.
	/// </summary>
	internal static class Resources
	{
		private static Icon appIcon;
		private static Icon cubeIcon;

		internal static Icon AppIcon => appIcon ?? (appIcon = BlankIcon());

		internal static Icon CubeIcon => cubeIcon ?? (cubeIcon = BlankIcon());

		/// <summary>
		/// Background of the 526 x 319 start-up forms (login, cube selector, update, about).
		/// </summary>
		internal static Bitmap StartupBack => Blank(526, 319);

		internal static Bitmap SystemFilesSyncBackground => Blank(284, 175);

		internal static Bitmap LoadingImage => Blank(32, 32);

		internal static Bitmap findClose => Blank(20, 20);

		internal static Bitmap findCloseOver => Blank(20, 20);

		internal static Bitmap findDown => Blank(20, 20);

		internal static Bitmap findDownOver => Blank(20, 20);

		internal static Bitmap findUp => Blank(20, 20);

		internal static Bitmap findUpOver => Blank(20, 20);

		internal static Bitmap down_16 => Blank(16, 16);

		internal static Bitmap up_16 => Blank(16, 16);

		private static Bitmap Blank(int width, int height)
		{
			return new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// A 16 x 16, 32-bit icon with every pixel transparent, written as an .ico in memory: the
		/// icon directory, one entry, its bitmap header, the pixels and the AND mask.
		/// </summary>
		private static Icon BlankIcon()
		{
			const int size = 16;
			int pixelBytes = size * size * 4;
			int maskBytes = size * 4; // one bit a pixel, rows padded to 4 bytes
			int imageBytes = 40 + pixelBytes + maskBytes;

			var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write((short)0);      // reserved
			w.Write((short)1);      // type: icon
			w.Write((short)1);      // one image
			w.Write((byte)size);    // width
			w.Write((byte)size);    // height
			w.Write((byte)0);       // no palette
			w.Write((byte)0);       // reserved
			w.Write((short)1);      // planes
			w.Write((short)32);     // bits a pixel
			w.Write(imageBytes);
			w.Write(6 + 16);        // offset of the image
			w.Write(40);            // BITMAPINFOHEADER size
			w.Write(size);
			w.Write(size * 2);      // colour rows plus mask rows
			w.Write((short)1);
			w.Write((short)32);
			w.Write(0);             // no compression
			w.Write(pixelBytes + maskBytes);
			w.Write(0);
			w.Write(0);
			w.Write(0);
			w.Write(0);
			w.Write(new byte[pixelBytes]);
			var mask = new byte[maskBytes];
			for (int i = 0; i < maskBytes; i++)
				mask[i] = 0xFF;
			w.Write(mask);
			w.Flush();
			ms.Position = 0;
			return new Icon(ms);
		}
	}
}
