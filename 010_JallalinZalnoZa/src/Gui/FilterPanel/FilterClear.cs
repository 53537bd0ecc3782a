using System;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.FilterPanel
{
    /// <summary>
    /// The choice made in the clear menu is passed.
    /// </summary>
    internal delegate void FilterClearClickHandler(ClearFilterType clearFilterType);

    /// <summary>
    /// The clear tab at the left of the filter panel, drawn like FilterSettings. A left click (or
    /// ShowContextMenu, the panel's shortcut) opens the menu: clear filters and items, clear
    /// filters only, or remove the items from the query fields; the choice is raised as Click.
    /// </summary>
    internal class FilterClear : Control
    {
        /// <summary>
        /// Hides Control.Click; raised with the choice from the menu.
        /// </summary>
        new public event FilterClearClickHandler Click;

        private readonly FilterPanelDesign design = DesignLibrary.FilterPanelDesign;
        private readonly StateImages tabTop;
        private readonly StateImages tabMiddle;
        private readonly StateImages tabBottom;
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public FilterClear()
        {
            tabTop = design.Images.FilterTabTop.Clone();
            tabMiddle = design.Images.FilterTabMiddle.Clone();
            tabBottom = design.Images.FilterTabBottom.Clone();

            BackColor = GeneralDesign.Instance.GlobalBackColor;
            Width = tabTop.Image != null ? tabTop.Image.Width : 21;
            Height = Width;

            menu.Items.Add("Reset filters and remove items", design.Images.ClearAll, (s, e) => fireClick(ClearFilterType.ClearAll));
            menu.Items.Add("Reset filters", design.Images.ClearFilters, (s, e) => fireClick(ClearFilterType.Filters));
            menu.Items.Add("Remove items from query fields", design.Images.ClearItems, (s, e) => fireClick(ClearFilterType.Items));
        }

        private EnumImage TabState
        {
            set
            {
                tabTop.ActiveImage = value;
                tabMiddle.ActiveImage = value;
                tabBottom.ActiveImage = value;
                Invalidate();
            }
        }

        internal void ShowContextMenu()
        {
            menu.Show(this, new Point(0, Height));
        }

        private void fireClick(ClearFilterType type)
        {
            if (Click != null)
                Click(type);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            TabState = EnumImage.MouseOver;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            TabState = EnumImage.Standard;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                TabState = EnumImage.MouseDown;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            TabState = EnumImage.MouseOver;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                ShowContextMenu();
        }

        /// <summary>
        /// The tab pieces and the icon, each drawn when its image is loaded.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            Image top = tabTop.Image, middle = tabMiddle.Image, bottom = tabBottom.Image;
            if (top != null && middle != null && bottom != null)
            {
                g.DrawImage(middle, new Rectangle(0, top.Height - 1, middle.Width, Height - top.Height - bottom.Height + 2),
                    0, 0, middle.Width, middle.Height, GraphicsUnit.Pixel, GeneralDesign.Instance.ImageAttributesTile);
                g.DrawImage(top, 0, 0, top.Width, top.Height);
                g.DrawImage(bottom, 0, Height - bottom.Height, bottom.Width, bottom.Height);
            }
            Image icon = design.Images.ClearAll;
            if (icon != null)
                g.DrawImage(icon, design.IconPadding.Left, design.IconPadding.Left, icon.Width, icon.Height);
        }
    }
}
