using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
	/// <summary>
	/// Holds the images used to draw the toolstrips
	/// </summary>
	internal class ToolStripImages
	{
		/// <summary>
		/// The left part of the fixed toolstrip
		/// </summary>
		public Image FixedLeft { get; set; }

		/// <summary>
		/// The middle part of the fixed toolstrip
		/// </summary>
		public Image FixedMiddle { get; set; }

		/// <summary>
		/// The right part of the fixed toolstrip
		/// </summary>
		public Image FixedRight { get; set; }

		/// <summary>
		/// The left part of the tools toolstrip
		/// </summary>
		public Image ToolsLeft { get; set; }

		/// <summary>
		/// The middle part of the tools toolstrip
		/// </summary>
		public Image ToolsMiddle { get; set; }

		/// <summary>
		/// The right part of the tools toolstrip
		/// </summary>
		public Image ToolsRight { get; set; }

		/// <summary>
		/// The left part of the status toolstrip
		/// </summary>
		public Image StatusLeft { get; set; }

		/// <summary>
		/// The middle part of the status toolstrip
		/// </summary>
		public Image StatusMiddle { get; set; }

		/// <summary>
		/// The right part of the status toolstrip
		/// </summary>
		public Image StatusRight { get; set; }

		/// <summary>
		/// The image used to mask a window in inactive mode
		/// </summary>
		public Image InactiveMask { get; set; }

		/// <summary>
		/// Image used to draw the contextual arrow
		/// </summary>
		public Image ContextualArrow { get; set; }

		/// <summary>
		/// Image used to draw the fixed arrow
		/// </summary>
		public Image FixedArrow { get; set; }

		/// <summary>
		/// The left part of the fixed toolstrip button
		/// </summary>
		public StateImage FixedButtonLeft { get; set; }

		/// <summary>
		/// The middle part of the fixed toolstrip button
		/// </summary>
		public StateImage FixedButtonMiddle { get; set; }

		/// <summary>
		/// The right part of the fixed toolstrip button
		/// </summary>
		public StateImage FixedButtonRight { get; set; }

		/// <summary>
		/// The left part of the tools toolstrip button
		/// </summary>
		public StateImage ToolsButtonLeft { get; set; }

		/// <summary>
		/// The middle part of the tools toolstrip button
		/// </summary>
		public StateImage ToolsButtonMiddle { get; set; }

		/// <summary>
		/// The right part of the tools toolstrip button
		/// </summary>
		public StateImage ToolsButtonRight { get; set; }

		#region SINGLETON

		/// <summary>
		/// This holds the one shared toolstrip image set. It is created on the first call to
		/// LoadImages.
		/// </summary>
		private static ToolStripImages instance;

		/// <summary>
		/// Loads the toolstrip image library
		/// </summary>
		/// <returns></returns>
		internal static ToolStripImages LoadImages()
		{
			// The default constructor loads nothing, so the images are only what callers assign
			// through the setters.
			if (instance == null)
			{
				instance = new ToolStripImages();
			}

			return instance;
		}

		#endregion
	}
}
