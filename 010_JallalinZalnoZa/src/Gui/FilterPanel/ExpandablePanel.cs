using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    /// <summary>
    /// A titled section of the filter panel that shows its child controls (stacked under the
    /// title) only while expanded; a click on the title bar toggles it. The section follows one
    /// split field: setting Field listens to the field's changes and calls reflectField, which
    /// subclasses override to show the field's settings.
    /// </summary>
    internal class ExpandablePanel : Panel
    {
        private const int titleHeight = 20;
        private string title = "";
        private bool expanded;
        protected SplitItem field;

        private FilterPanelDesign design = DesignLibrary.FilterPanelDesign;

        internal ExpandablePanel()
        {
            BackColor = GeneralDesign.Instance.PanelBackColor;
            DoubleBuffered = true;
            Height = titleHeight;
        }

        internal string Title
        {
            get { return title; }
            set
            {
                title = value;
                Invalidate();
            }
        }

        internal bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                PerformLayout();
                Invalidate();
            }
        }

        internal SplitItem Field
        {
            get { return field; }
            set
            {
                if (field != null)
                    field.SplitFieldChanged -= field_SplitFieldChanged;
                field = value;
                if (field != null)
                {
                    field.SplitFieldChanged += field_SplitFieldChanged;
                    reflectField();
                }
            }
        }

        /// <summary>
        /// Called when the field changes; reflects it again.
        /// </summary>
        protected virtual void field_SplitFieldChanged(SplitItem source, SplitFieldChangedArgs args)
        {
            reflectField();
        }

        /// <summary>
        /// Shows the field's settings; subclasses override and call the base.
        /// </summary>
        protected virtual void reflectField()
        {
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            int top = titleHeight;
            foreach (Control control in Controls)
            {
                control.Visible = expanded;
                if (!expanded)
                    continue;
                control.SetBounds(15, top, Width - 20, control.Height);
                top += control.Height;
            }
            Height = expanded ? top + 4 : titleHeight;
            base.OnLayout(levent);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && e.Y < titleHeight)
                Expanded = !Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // An arrow pointing right (collapsed) or down (expanded), then the title.
            Point[] arrow = expanded
                ? new[] { new Point(5, 8), new Point(11, 8), new Point(8, 12) }
                : new[] { new Point(6, 6), new Point(10, 10), new Point(6, 14) };
            using (SolidBrush brush = new SolidBrush(design.TabForegroundColor))
            {
                g.FillPolygon(brush, arrow);
                g.DrawString(title, design.TabFont, brush, new RectangleF(15, 0, Width - 15, titleHeight), new StringFormat { LineAlignment = StringAlignment.Center });
            }
        }
    }
}
