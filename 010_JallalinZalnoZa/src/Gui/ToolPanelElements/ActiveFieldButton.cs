/*
 * Holds the cube field behind a tool-panel button, along with the button's position, size, label
 * and flags, and raises Redraw when that field reports a change. Assigning Field first detaches
 * this button's handlers from the previous field, then attaches them to the new one and sets the
 * label. Setting the label measures it with the default font and fixes the height. Unit-bearing
 * measure fields, custom calculated measure fields and split items all lead back to the same
 * Redraw call. Paint is virtual and draws nothing here.
 */
using System;
using System.Drawing;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using DesignLibraries = Jallalin.ZalnoZa.Design.DesignLibraries;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    class ActiveFieldButton
    {
        #region Variables
        /// <summary>
        /// Label text; assign it through Text so that the width and height are recalculated.
        /// </summary>
        protected string text;
        /// <summary>
        /// Pixel width of text in the default font, recomputed each time Text is set.
        /// </summary>
        private int measuredTextWidth;
        private bool selected;
        protected bool active;

        protected int x;
        protected int y;
        protected int width;
        protected int height;

        /// <summary>
        /// Write this only through Field, so that event handlers move along with the value.
        /// </summary>
        protected CubeField field;
        #endregion

        #region Constructor
        internal ActiveFieldButton(CubeField field)
        {
            Field = field;
        }
        #endregion

        #region Properties
        internal int X
        {
            get { return x; }
            set { x = value; }
        }
        internal int Y
        {
            get { return y; }
            set { y = value; }
        }
        internal int Width
        {
            get { return width; }
            // Negative values are ignored and the previous width is kept.
            set
            {
                if (value >= 0)
                {
                    width = value;
                }
            }
        }
        internal int Height
        {
            get { return height; }
            // Only the Text setter assigns this, always with 18.
            private set
            {
                if (value >= 0)
                {
                    height = value;
                }
            }
        }
        internal Rectangle Rectangle
        {
            get
            {
                return new Rectangle(x, y, width, height);
            }
            // Writes the backing fields directly, so the non-negative checks of Width and Height
            // do not apply here.
            set
            {
                x = value.X;
                y = value.Y;
                width = value.Width;
                height = value.Height;
            }
        }
        internal CubeField Field
        {
            get { return field; }
            // Detaching before reassigning stops the old field from raising Redraw on this button
            // once it no longer shows that field.
            set
            {
                if (field != null)
                {
                    if (field is MeasureField)
                    {
                        var measureField = field as MeasureField;
                        // Handlers are attached only to measure fields with units, so only those
                        // are detached.
                        if (measureField.HasUnits)
                        {
                            measureField.ActiveConversionChanged -= ActiveConversionChanged_MeasureField;
                            measureField.CalculationOptionsChange -= mf_CalculationOptionsChange;
                        }
                    }
                    if (field is CustomCalculatedMeasureField)
                        (field as CustomCalculatedMeasureField).Changed -= new CalculatedMeasureFieldChangedHandler(ActiveFieldButton_Changed);
                    if (field is SplitItem)
                        (field as SplitItem).SplitFieldChanged -= new SplitFieldChangedHandler(ActiveFieldButton_SplitFieldChanged);
                }
                field = value;
                if (field is MeasureField)
                {
                    var measureField = field as MeasureField;
                    if (measureField.HasUnits)
                    {
                        measureField.ActiveConversionChanged += ActiveConversionChanged_MeasureField;
                        measureField.CalculationOptionsChange += mf_CalculationOptionsChange;
                    }
                }
                if (field is CustomCalculatedMeasureField)
                    (field as CustomCalculatedMeasureField).Changed += new CalculatedMeasureFieldChangedHandler(ActiveFieldButton_Changed);
                if (field is SplitItem)
                    (field as SplitItem).SplitFieldChanged += new SplitFieldChangedHandler(ActiveFieldButton_SplitFieldChanged);
                // A null field still gets a label, so the button always has text to measure.
                if (field == null)
                    Text = "Could not fetch item name...";
                else
                {
                    if ((field is MeasureField))
                    {
                        var measureField = field as MeasureField;
                        // A measure field with units is labelled with the name of its
                        // UnitsGroup_BigParent rather than its own name.
                        if (measureField.HasUnits )
                            Text = measureField.UnitsGroup_BigParent.Name;
                        else
                            Text = field.Name;
                    }
                    else
                    {
                        Text = field.Name;
                    }
                }
            }
        }
        private void ActiveFieldButton_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args)
        {
            if (Redraw != null)
                Redraw(this, null);
        }
        private void mf_CalculationOptionsChange()
        {
            if (Redraw != null)
                Redraw(this, null);
        }
        /// <summary>
        /// When a custom calculated field changes and has units, this subscribes to its conversion
        /// event so that later conversions trigger Redraw.
        /// </summary>
        private void ActiveFieldButton_Changed(CustomCalculatedMeasureField ccmf)
        {
            if (ccmf.HasUnits)
                ccmf.ActiveConversionChanged += new EventHandler(ActiveConversionChanged_MeasureField);
        }

       
        private void ActiveConversionChanged_MeasureField(object sender, EventArgs e)
        {
            if (Redraw != null)
                Redraw(this, null);
        }
        private string Text
        {
            get { return text; }
            set
            {
                text = value;
                // A 1×1 bitmap supplies a Graphics for measuring text without needing a visible
                // surface.
                Graphics g = Graphics.FromImage(new Bitmap(1, 1));
                measuredTextWidth = (int)g.MeasureString(value, DesignLibraries.GeneralDesign.Instance.DefaultText.Font).Width;
                // The height is fixed at 18 whatever the measured text size.
                Height = 18;
                g.Dispose();
            }
        }
        internal bool Active
        {
            get { return active; }
            set
            {
                active = value;
            }
        }
        internal bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised with this button as sender and null event args.
        /// </summary>
        public event EventHandler Redraw;
        #endregion

        /// <summary>
        /// Lets other code ask listeners to repaint without any field event.
        /// </summary>
        internal void RefreshDraw()
        {
            if (Redraw != null)
                Redraw(this, null);
        }

        internal virtual void Paint(Graphics g)
        {
        }
    }
}
