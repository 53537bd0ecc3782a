/*
 * Supplies the contextual dropdown look as a lazily created singleton. LoadDesign builds the
 * single instance on its first call. The private constructor recolours the inherited text elements
 * and sets the header, divider and button colours. Each override returns a field. The focus
 * colours and the border pen are inherited unchanged from DropDownDesign.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
	/// <summary>
	/// Holds the design settings for a contextual button based dropdown
	/// </summary>
	internal class DropDownDesignContextual : DropDownDesign
	{
		/// <summary>
		/// Initialized when the instance is built, so the image library is read only on the first
		/// LoadDesign call.
		/// </summary>
		DropDownImages images = ImageLibrary.DropDownImagesContextual;

		internal override TextElement HeaderText
		{
			get { return headerText; }
		}

		internal override TextElement ButtonText
		{
			get { return buttonText; }
		}

		internal override TextElement ButtonHeaderText
		{
			get { return buttonHeaderText; }
		}

		internal override DropDownImages Images
		{
			get { return images; }
		}

		private Pen headerBorder;
		internal override Pen HeaderBorder
		{
			get { return headerBorder; }
		}

		private Brush headerBackground;
		internal override Brush HeaderBackground
		{
			get { return headerBackground; }
		}

		private Color buttonBackColor;
		internal override Color ButtonBackColor
		{
			get { return buttonBackColor; }
		}

		private Color buttonMouseDownBackColor;
		internal override Color ButtonMouseDownBackColor
		{
			get { return buttonMouseDownBackColor; }
		}

		private Color buttonMouseOverBackColor;
		internal override Color ButtonMouseOverBackColor
		{
			get { return buttonMouseOverBackColor; }
		}

		internal override Color ButtonFocusBackColor
		{
			get { return buttonFocusBackColor; }
		}

		internal override Color ButtonFocusMouseOverBackColor
		{
			get { return buttonFocusMouseOverBackColor; }
		}

		internal override Color ButtonFocusMouseDownBackColor
		{
			get { return buttonFocusMouseDownBackColor; }
		}

		private Pen divider;
		internal override Pen Divider
		{
			get { return divider; }
		}

		#region SINGLETON

		/// <summary>
		/// Runs after the base field initializers, so headerText and the other inherited text
		/// elements already exist and only their colour is changed here.
		/// </summary>
		private DropDownDesignContextual()
		{
			headerText.Color = Color.FromArgb(255, 255, 255);
			buttonText.Color = Color.FromArgb(80, 80, 80);
			buttonHeaderText.Color = Color.FromArgb(80, 80, 80);
			// Color is a struct, so this copies the panel colour current at construction; later
			// changes on GeneralDesign are not seen by this cached instance.
			buttonBackColor = GeneralDesign.Instance.PanelBackColor;
			buttonMouseDownBackColor = Color.FromArgb(210, 190, 160);
			buttonMouseOverBackColor = Color.FromArgb(240, 225, 210);
			headerBackground = new SolidBrush(Color.FromArgb(199, 216, 237));
			headerBorder = new Pen(Color.FromArgb(171, 192, 210));
			divider = new Pen(Color.FromArgb(171, 192, 210));
		}

		private static DropDownDesignContextual instance;

		/// <summary>
		/// Loads the contextual drop down design
		/// </summary>
		/// <returns></returns>
		public static DropDownDesignContextual LoadDesign()
		{
			if (instance == null)
			{
				instance = new DropDownDesignContextual();
			}

			return instance;
		}

		#endregion
	}
}
