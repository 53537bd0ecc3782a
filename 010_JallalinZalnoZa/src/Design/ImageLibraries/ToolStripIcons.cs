using System.Drawing;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    /// <summary>
    /// Holds the icons used on the toolstrips
    /// </summary>
    internal class ToolStripIcons
    {
        /// <summary>
        /// The toggle chart icon
        /// </summary>
        public Image Chart { get; set; }

        /// <summary>
        /// The Table icon
        /// </summary>
        public Image Table { get; set; }

        /// <summary>
        /// The toggle pie icon
        /// </summary>
        public Image Pie { get; set; }

        /// <summary>
        /// The toggle other icon
        /// </summary>
        public Image Other { get; set; }


        /// <summary>
        /// The clustered area
        /// </summary>
        public Image AreaClustered { get; set; }


        /// <summary>
        /// The clustered bar
        /// </summary>
        public Image BarClustered { get; set; }


        /// <summary>
        /// The clustered column
        /// </summary>
        public Image ColumnClustered { get; set; }


        /// <summary>
        /// The clustered line
        /// </summary>
        public Image LineClustered { get; set; }


        /// <summary>
        /// This preference will enable title, grid, Axes and Legend
        /// </summary>
        public Image PrefAll { get; set; }

        /// <summary>
        /// This preference will enable only title
        /// </summary>
        public Image PrefTitle { get; set; }

        /// <summary>
        /// This preference will enable only Axes
        /// </summary>
        public Image PrefAxes { get; set; }

		/// <summary>
		/// This preference will enable only grid
		/// </summary>
		public Image PrefGrid { get; set; }

		/// <summary>
		/// This preference will enable only Legend
		/// </summary>
		public Image PrefLegend { get; set; }

		/// <summary>
		/// Refresh image enable availability, Idle State
		/// </summary>
		public Image Refresh { get; set; }

		/// <summary>
		/// Cancel image on query
		/// </summary>
		public Image Cancel { get; set; }

		/// <summary>
		/// Display more decimals for selected query
		/// </summary>
		public Image MoreDecimals { get; set; }


		#region SINGLETON

		/// <summary>
		/// This holds the one shared icon set. It is created on the first call to LoadImages.
		/// </summary>
		private static ToolStripIcons instance;

		/// <summary>
		/// Loads the toolstrip icon library
		/// </summary>
		/// <returns></returns>
		internal static ToolStripIcons LoadImages()
		{
			// The instance is built with the default constructor, so its properties hold only what
			// is assigned to them after creation.
			if (instance == null)
			{
				instance = new ToolStripIcons();
			}

			return instance;
		}

		#endregion
	}
}
