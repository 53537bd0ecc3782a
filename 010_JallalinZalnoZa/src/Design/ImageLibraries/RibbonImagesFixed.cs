using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
	/// <summary>
	/// Holds the images for a fixed ribbon
	/// </summary>
	internal class RibbonImagesFixed : RibbonImages
	{
		/// <summary>
		/// These are set only in the private constructor, so outside code can get an instance only
		/// through LoadImages.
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
		private RibbonImagesFixed()
		{
			// The left, middle and right background parts are meant to be drawn side by side to
			// form one strip.
			backgroundLeft = GeneralImages.LoadImage("Graphics/Ribbon/toolstripFixedLeft.png");
			backgroundMiddle = GeneralImages.LoadImage("Graphics/Ribbon/toolstripFixedMiddle.png");
			backgroundRight = GeneralImages.LoadImage("Graphics/Ribbon/toolstripFixedRight.png");

			// These paths have no extension because StateImages loads one image per button state
			// from the base name.
			simpleButtonLeft = new StateImages("Graphics/Ribbon/toolstripFixedButtonLeft");
			simpleButtonMiddle = new StateImages("Graphics/Ribbon/toolstripFixedButtonMiddle");
			simpleButtonRight = new StateImages("Graphics/Ribbon/toolstripFixedButtonRight");

			// The bottom part of the split button is loaded before the top part. Each one has its
			// own set of state images.
			splitButtonBottom = new SplitButtonImages("Graphics/Ribbon/splitButtonFixedBottom");
			splitButtonTop = new SplitButtonImages("Graphics/Ribbon/splitButtonFixedTop");

			dropDownArrow = GeneralImages.LoadImage("Graphics/Ribbon/ribbonFixedArrow.png");
		}

		/// <summary>
		/// This holds the single shared library. It is filled on the first call to LoadImages and
		/// never reset.
		/// </summary>
		private static RibbonImagesFixed instance;

		/// <summary>
		/// Loads the images for a fixed ribbon
		/// </summary>
		/// <returns></returns>
		public static RibbonImagesFixed LoadImages()
		{
			// The library is created only on the first call. Every call after that returns the
			// same cached images.
			if (instance == null)
			{
				instance = new RibbonImagesFixed();
			}

			return instance;
		}
	}
}
