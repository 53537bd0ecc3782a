using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
	/// <summary>
	/// Holds the images for a contextual ribbon
	/// </summary>
	internal class RibbonImagesContextual : RibbonImages
	{
		/// <summary>
		/// These fields are set only by the private constructor, and their properties have no
		/// setters, so the images stay the same after loading.
		/// </summary>
		private Image backgroundLeft;

		/// <summary>
		/// Gets the left part of the ribbon background
		/// </summary>
		public Image BackgroundLeft
		{
			get { return backgroundLeft; }
		}

		private Image backgroundMiddle;

		/// <summary>
		/// Gets the middle part of the ribbon background
		/// </summary>
		public Image BackgroundMiddle
		{
			get { return backgroundMiddle; }
		}

		private Image backgroundRight;

		/// <summary>
		/// Gets the right part of the background
		/// </summary>
		public Image BackgroundRight
		{
			get { return backgroundRight; }
		}

		private StateImages simpleButtonLeft;

		/// <summary>
		/// Gets the left part of the simple button
		/// </summary>
		public StateImages SimpleButtonLeft
		{
			get { return simpleButtonLeft; }
		}

		private StateImages simpleButtonMiddle;

		/// <summary>
		/// Gets the middle part of the simple button
		/// </summary>
		public StateImages SimpleButtonMiddle
		{
			get { return simpleButtonMiddle; }
		}

		private StateImages simpleButtonRight;

		/// <summary>
		/// Gets the right part of the simple button
		/// </summary>
		public StateImages SimpleButtonRight
		{
			get { return simpleButtonRight; }
		}

		private SplitButtonImages splitButtonTop;

		/// <summary>
		/// Gets the images for the top part of the split button
		/// </summary>
		public SplitButtonImages SplitButtonTop
		{
			get { return splitButtonTop; }
		}

		private SplitButtonImages splitButtonBottom;

		/// <summary>
		/// Gets the images for the bottom part of the split button
		/// </summary>
		public SplitButtonImages SplitButtonBottom
		{
			get { return splitButtonBottom; }
		}

		private Image dropDownArrow;

		/// <summary>
		/// Gets the drop down arrow
		/// </summary>
		public Image DropDownArrow
		{
			get { return dropDownArrow; }
		}

		/// <summary>
		/// Creates a new ribbon image library
		/// </summary>
		private RibbonImagesContextual()
		{
			// The background is drawn in three parts, presumably so the middle image can be
			// stretched or repeated between the fixed left and right ends.
			backgroundLeft = GeneralImages.LoadImage("Graphics/Ribbon/toolstripFixedLeft.png");
			backgroundMiddle = GeneralImages.LoadImage("Graphics/Ribbon/toolstripFixedMiddle.png");
			backgroundRight = GeneralImages.LoadImage("Graphics/Ribbon/toolstripFixedRight.png");

			// Each StateImages is given a path without an extension, because it loads one image
			// per button state from that base name.
			simpleButtonLeft = new StateImages("Graphics/Ribbon/toolstripFixedButtonLeft");
			simpleButtonMiddle = new StateImages("Graphics/Ribbon/toolstripFixedButtonMiddle");
			simpleButtonRight = new StateImages("Graphics/Ribbon/toolstripFixedButtonRight");

			// The bottom part of the split button is loaded before the top part. Both are held as
			// separate image sets.
			splitButtonBottom = new SplitButtonImages("Graphics/Ribbon/splitButtonFixedBottom");
			splitButtonTop = new SplitButtonImages("Graphics/Ribbon/splitButtonFixedTop");

			dropDownArrow = GeneralImages.LoadImage("Graphics/Ribbon/ribbonFixedArrow.png");
		}

		/// <summary>
		/// This is filled on the first call to LoadImages and never cleared. It lives as long as
		/// the process does.
		/// </summary>
		private static RibbonImagesContextual instance;

		/// <summary>
		/// Loads the images for a contextual ribbon
		/// </summary>
		/// <returns></returns>
		public static RibbonImagesContextual LoadImages()
		{
			// The first call builds the library and caches it in a static field, and every later
			// call returns that same instance, so its images are shared by every caller.
			return instance ?? (instance = new RibbonImagesContextual());
		}
	}
}
