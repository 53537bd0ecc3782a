using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
	/// <summary>
	/// Holds the images used to draw the search panel
	/// </summary>
	internal class SearchPanelImages
	{
		/// <summary>
		/// Each field here is set only in the constructor, and its property is read-only.
		/// </summary>
		private Image searchTabBottom;
		/// <summary>
		/// Gets the image used to draw the bottom part of the search tab for a root item
		/// </summary>
		public Image SearchTabBottom
		{
			get { return searchTabBottom; }
		}

		/// <summary>
		/// This is the D variant of the bottom part, loaded from searchTabBottomD.png.
		/// </summary>
		private Image searchTabBottomD;
		/// <summary>
		/// Gets the image used to draw the bottom part of the search tab for a root item
		/// </summary>
		public Image SearchTabBottomD
		{
			get { return searchTabBottomD; }
		}

		/// <summary>
		/// This is the O variant of the bottom part, loaded from searchTabBottomO.png.
		/// </summary>
		private Image searchTabBottomO;
		/// <summary>
		/// Gets the image used to draw the bottom part of the search tab for a root item
		/// </summary>
		public Image SearchTabBottomO
		{
			get { return searchTabBottomO; }
		}

		/// <summary>
		/// This is the F variant of the bottom part, loaded from searchTabBottomF.png.
		/// </summary>
		private Image searchTabBottomF;
		/// <summary>
		/// Gets the image used to draw the bottom part of the search tab for a root item
		/// </summary>
		public Image SearchTabBottomF
		{
			get { return searchTabBottomF; }
		}

		private Image searchTabBottomFD;
		/// <summary>
		/// Gets the image used to draw the bottom part of the search tab for a root item
		/// </summary>
		public Image SearchTabBottomFD
		{
			get { return searchTabBottomFD; }
		}

		private Image searchTabBottomFO;
		/// <summary>
		/// Gets the image used to draw the bottom part of the search tab for a root item
		/// </summary>
		public Image SearchTabBottomFO
		{
			get { return searchTabBottomFO; }
		}

		private Image searchTabMiddle;
		/// <summary>
		/// Gets the image used to draw the middle part of the search tab for a root item
		/// </summary>
		public Image SearchTabMiddle
		{
			get { return searchTabMiddle; }
		}

		private Image searchTabMiddleD;
		/// <summary>
		/// Gets the image used to draw the middle part of the search tab for a root item
		/// </summary>
		public Image SearchTabMiddleD
		{
			get { return searchTabMiddleD; }
		}

		private Image searchTabMiddleO;
		/// <summary>
		/// Gets the image used to draw the middle part of the search tab for a root item
		/// </summary>
		public Image SearchTabMiddleO
		{
			get { return searchTabMiddleO; }
		}

		private Image searchTabMiddleF;
		/// <summary>
		/// Gets the image used to draw the middle part of the search tab for a root item
		/// </summary>
		public Image SearchTabMiddleF
		{
			get { return searchTabMiddleF; }
		}

		private Image searchTabMiddleFD;
		/// <summary>
		/// Gets the image used to draw the middle part of the search tab for a root item
		/// </summary>
		public Image SearchTabMiddleFD
		{
			get { return searchTabMiddleFD; }
		}

		private Image searchTabMiddleFO;
		/// <summary>
		/// Gets the image used to draw the middle part of the search tab for a root item
		/// </summary>
		public Image SearchTabMiddleFO
		{
			get { return searchTabMiddleFO; }
		}

		private Image searchTabTop;
		/// <summary>
		/// Gets the image used to draw the top part of the search tab for a root item
		/// </summary>
		public Image SearchTabTop
		{
			get { return searchTabTop; }
		}

		private Image searchTabTopD;
		/// <summary>
		/// Gets the image used to draw the top part of the search tab for a root item
		/// </summary>
		public Image SearchTabTopD
		{
			get { return searchTabTopD; }
		}

		private Image searchTabTopO;
		/// <summary>
		/// Gets the image used to draw the top part of the search tab for a root item
		/// </summary>
		public Image SearchTabTopO
		{
			get { return searchTabTopO; }
		}

		private Image searchTabTopF;
		/// <summary>
		/// Gets the image used to draw the top part of the search tab for a root item
		/// </summary>
		public Image SearchTabTopF
		{
			get { return searchTabTopF; }
		}

		private Image searchTabTopFD;
		/// <summary>
		/// Gets the image used to draw the top part of the search tab for a root item
		/// </summary>
		public Image SearchTabTopFD
		{
			get { return searchTabTopFD; }
		}

		private Image searchTabTopFO;
		/// <summary>
		/// Gets the image used to draw the top part of the search tab for a root item
		/// </summary>
		public Image SearchTabTopFO
		{
			get { return searchTabTopFO; }
		}

		private Image searchTabIconCollapse;
		/// <summary>
		/// Gets the image used to draw the collapse icon of the search tab
		/// </summary>
		public Image SearchTabIconCollapse
		{
			get { return searchTabIconCollapse; }
		}

		private Image searchTabIconCollapseF;
		/// <summary>
		/// Gets the image used to draw the collapse icon of the search tab
		/// </summary>
		public Image SearchTabIconCollapseF
		{
			get { return searchTabIconCollapseF; }
		}

		private Image searchTabIconExpand;
		/// <summary>
		/// Gets the image used to draw the expand icon of the search tab
		/// </summary>
		public Image SearchTabIconExpand
		{
			get { return searchTabIconExpand; }
		}

		private Image searchTabIconExpandF;
		/// <summary>
		/// Gets the image used to draw the expand icon of the search tab
		/// </summary>
		public Image SearchTabIconExpandF
		{
			get { return searchTabIconExpandF; }
		}

		private StateImages rangeStart;
		/// <summary>
		/// Gets the images used to draw the start of a range
		/// </summary>
		public StateImages RangeStart
		{
			get { return rangeStart; }
		}

		private StateImages rangeEnd;
		/// <summary>
		/// Gets the images used to draw the end of a range
		/// </summary>
		public StateImages RangeEnd
		{
			get { return rangeEnd; }
		}

		/// <summary>
		/// Unlike the ribbon libraries, this class has a public constructor and no cache, so each
		/// instance loads every file again.
		/// </summary>
		public SearchPanelImages()
		{
			// Each tab part (bottom, middle and top) comes in six variants, each with its own
			// file. The suffixes D, O, F, FD and FO follow the file names. Adding a new variant
			// means adding one field, one property and one load line here.
			searchTabBottom = GeneralImages.LoadImage("Graphics/SearchTab/searchTabBottom.png");
			searchTabBottomD = GeneralImages.LoadImage("Graphics/SearchTab/searchTabBottomD.png");
			searchTabBottomO = GeneralImages.LoadImage("Graphics/SearchTab/searchTabBottomO.png");
			searchTabBottomF = GeneralImages.LoadImage("Graphics/SearchTab/searchTabBottomF.png");
			searchTabBottomFD = GeneralImages.LoadImage("Graphics/SearchTab/searchTabBottomFD.png");
			searchTabBottomFO = GeneralImages.LoadImage("Graphics/SearchTab/searchTabBottomFO.png");

			searchTabMiddle = GeneralImages.LoadImage("Graphics/SearchTab/searchTabMiddle.png");
			searchTabMiddleD = GeneralImages.LoadImage("Graphics/SearchTab/searchTabMiddleD.png");
			searchTabMiddleO = GeneralImages.LoadImage("Graphics/SearchTab/searchTabMiddleO.png");
			searchTabMiddleF = GeneralImages.LoadImage("Graphics/SearchTab/searchTabMiddleF.png");
			searchTabMiddleFD = GeneralImages.LoadImage("Graphics/SearchTab/searchTabMiddleFD.png");
			searchTabMiddleFO = GeneralImages.LoadImage("Graphics/SearchTab/searchTabMiddleFO.png");

			searchTabTop = GeneralImages.LoadImage("Graphics/SearchTab/searchTabTop.png");
			searchTabTopD = GeneralImages.LoadImage("Graphics/SearchTab/searchTabTopD.png");
			searchTabTopO = GeneralImages.LoadImage("Graphics/SearchTab/searchTabTopO.png");
			searchTabTopF = GeneralImages.LoadImage("Graphics/SearchTab/searchTabTopF.png");
			searchTabTopFD = GeneralImages.LoadImage("Graphics/SearchTab/searchTabTopFD.png");
			searchTabTopFO = GeneralImages.LoadImage("Graphics/SearchTab/searchTabTopFO.png");

			// The collapse and expand icons come in only two variants each, a plain one and an F
			// one, not all six.
			searchTabIconCollapse = GeneralImages.LoadImage("Graphics/SearchTab/searchTabIconCollapse.png");
			searchTabIconCollapseF = GeneralImages.LoadImage("Graphics/SearchTab/searchTabIconCollapseF.png");
			searchTabIconExpand = GeneralImages.LoadImage("Graphics/SearchTab/searchTabIconExpand.png");
			searchTabIconExpandF = GeneralImages.LoadImage("Graphics/SearchTab/searchTabIconExpandF.png");

			// Range markers use StateImages and base paths from the SearchPanel folder, not the
			// SearchTab folder used above.
			rangeStart = new StateImages("Graphics/SearchPanel/rangeStart");
			rangeEnd = new StateImages("Graphics/SearchPanel/rangeEnd");
		}

		/// <summary>
		/// Loads the search panel image library
		/// </summary>
		/// <returns></returns>
		public static SearchPanelImages LoadImages()
		{
			// Every call builds a new library and loads all 26 images from disk again. Nothing is
			// shared between callers.
			return new SearchPanelImages();
		}
	}
}
