/*
 * Defines the shared design values for button-based dropdowns. Fixed paddings, sizes and offsets
 * are private fields with read-only getters. Text elements, images, pens, brushes and button
 * colours are abstract, so each concrete design supplies them. DropDownDesignContextual returns
 * the protected fields declared at the end. Those fields are created by field initializers before
 * a derived constructor body runs, so a subclass constructor can restyle them, for example by
 * setting their Color.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design.ImageLibraries;

namespace Jallalin.ZalnoZa.Design.DesignLibraries
{
	/// <summary>
	/// Holds the design settings for a button based dropdown
	/// </summary>
	internal abstract class DropDownDesign
	{
		/// <summary>
		/// Abstract so each design picks which TextElement to expose; the protected text fields
		/// below are the ready-made candidates.
		/// </summary>
		internal abstract TextElement HeaderText { get; }

		internal abstract TextElement ButtonText { get; }

		internal abstract TextElement ButtonHeaderText { get; }

		private ElementPadding formPadding = new ElementPadding(1, 2, 1, 2);
		internal ElementPadding FormPadding
		{
			get { return formPadding; }
		}

		private ElementPadding iconPadding = new ElementPadding(5, 0, 5, 5);
		/// <summary>
		/// Gets the padding to use for the button icon
		/// </summary>
		public ElementPadding IconPadding
		{
			get { return iconPadding; }
		}

		private ElementPadding buttonPadding = new ElementPadding(0, 0, 1, 0);
		/// <summary>
		/// Gets the padding to use for the button area
		/// </summary>
		public ElementPadding ButtonPadding
		{
			get { return buttonPadding; }
		}

		private ElementPadding textPadding = new ElementPadding(5);
		/// <summary>
		/// Gets the padding to use for the button text
		/// </summary>
		public ElementPadding TextPadding
		{
			get { return textPadding; }
		}

		private ElementPadding headerPadding = new ElementPadding(1, 0, 1, 0);
		internal ElementPadding HeaderPadding
		{
			get { return headerPadding; }
		}

		private ElementPadding dividerPadding = new ElementPadding(0, 0, 1, 0);
		internal ElementPadding DividerPadding
		{
			get { return dividerPadding; }
		}

		private int partialDividerOffset = 20;
		internal int PartialDividerOffset
		{
			get { return partialDividerOffset; }
		}

		private int headerHeight = 15;
		internal int HeaderHeight
		{
			get { return headerHeight; }
		}

		internal abstract DropDownImages Images
		{
			get;
		}

		private ElementPadding buttonHeaderTextPadding = new ElementPadding(0, 0, 5, 0);
		internal ElementPadding ButtonHeaderTextPadding
		{
			get { return buttonHeaderTextPadding; }
		}

		/// <summary>
		/// Width 180 and height 60, following the Size(width, height) argument order.
		/// </summary>
		private Size buttonMinimumSize = new Size( 180, 60);
		internal Size ButtonMinimumSize
		{
			get { return buttonMinimumSize; }
		}

		internal abstract Pen HeaderBorder { get; }

		/// <summary>
		/// The only non-abstract pen getter: it returns the protected borderPen, so a subclass
		/// changes the border by reassigning that field rather than by overriding.
		/// </summary>
		internal Pen BorderPen { get { return borderPen; } }

		internal abstract Brush HeaderBackground { get; }

		internal abstract Color ButtonBackColor { get; }

		internal abstract Color ButtonMouseDownBackColor { get; }

		internal abstract Color ButtonMouseOverBackColor { get; }

		internal abstract Color ButtonFocusBackColor { get; }

		internal abstract Color ButtonFocusMouseOverBackColor { get; }

		internal abstract Color ButtonFocusMouseDownBackColor { get; }

		internal abstract Pen Divider { get; }

		#region SINGLETON

		/// <summary>
		/// Instance fields: each design object gets its own TextElement and Font, so recolouring
		/// one design's text leaves another design's text unchanged.
		/// </summary>
		protected TextElement headerText = new TextElement(new Font("Arial", 8F));

		protected TextElement buttonText = new TextElement(new Font("Arial", 8F));

		protected TextElement buttonHeaderText = new TextElement(new Font("Arial", 8F, FontStyle.Bold));

		/// <summary>
		/// All three focus colours start as the same gray, so a subclass that keeps them shows no
		/// difference between focus, focus with hover and focus with press.
		/// </summary>
		protected Color buttonFocusBackColor = Color.FromArgb(200, 200, 200);

		protected Color buttonFocusMouseOverBackColor = Color.FromArgb(200, 200, 200);

		protected Color buttonFocusMouseDownBackColor = Color.FromArgb(200, 200, 200);

		protected Pen borderPen = new Pen(Color.FromArgb(170, 170, 170));

		#endregion
	}
}
