/*
 * Implements a leaf tool-panel item for one field, with a State that tracks loading. Measure
 * fields and split items that are already loaded start as Normal. A split item's load-status event
 * then switches State between Loading and Normal. Draw shows a hover or selected background, a
 * field icon and the title, with a loading suffix and a match count added when they apply.
 */
using System.Drawing;
using Jallalin.ZalnoZa.Design;
using DesignLibraries = Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Datastructure;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    class ItemMember : ToolPanelItem
    {
        /// <summary>
        /// Set only in the constructor and the load-status handler.
        /// </summary>
        public ItemMemberState State { get; private set; }

        internal ItemMember(CubeField field) : base(field)
        {
            if (field is MeasureField) 
            { 
                State = ItemMemberState.Normal; 
            }
            if (field is SplitItem)
            {
                (field as SplitItem).MemberLoadStatusChanged += new MethodInvoker(ItemMember_MemberLoadStatusChanged);
                if ((field as SplitItem).MemberLoadStatus == MemberLoadStatus.Loaded)
                {
                    State = ItemMemberState.Normal;
                }
            }
        }

        void ItemMember_MemberLoadStatusChanged()
        {
            SplitItem si = field as SplitItem;
            // Only NotLoaded and Loaded are mapped; any other status leaves State as it was.
            switch (si.MemberLoadStatus)
            {
                case (MemberLoadStatus.NotLoaded):
                    State = ItemMemberState.Loading;
                    break;
                case (MemberLoadStatus.Loaded):
                    State = ItemMemberState.Normal;
                    break;
            }
        }
        internal override void Draw(Graphics g)
        {
            // Here hover is checked before selection, so a hovered selected item shows the hover
            // background.
            if (mouseOver == true)
            {
                g.DrawImage(images.BackgroundLeft.MouseOver, x, y, images.BackgroundLeft.Image.Width, Height);
                g.DrawImage(images.BackgroundCenter.MouseOver, InnerRectangle, new Rectangle(0, 0, images.BackgroundCenter.Image.Width, images.BackgroundCenter.Image.Height), GraphicsUnit.Pixel, design.Attributes);
                g.DrawImage(images.BackgroundRight.MouseOver, x + width - images.BackgroundRight.Image.Width, y, images.BackgroundRight.Image.Width, Height);
            }
            else if(selected == true)
            {
                g.DrawImage(images.BackgroundLeft.MouseDown, x, y, images.BackgroundLeft.Image.Width, Height);
                g.DrawImage(images.BackgroundCenter.MouseDown, InnerRectangle, new Rectangle(0, 0, images.BackgroundCenter.Image.Width, images.BackgroundCenter.Image.Height), GraphicsUnit.Pixel, design.Attributes);
                g.DrawImage(images.BackgroundRight.MouseDown, x + width - images.BackgroundRight.Image.Width, y, images.BackgroundRight.Image.Width, Height);
            }
            // The icon sits after an expand-icon-wide gap, matching the leaf layout of hierarchy
            // items.
            g.DrawImage(icons.Field, new Rectangle(x + 7 + icons.Expand.Width + level * design.LevelIndent, y + 2, icons.Field.Width, icons.Field.Height));

            // Draw Title
            string t = text;
            if (State == ItemMemberState.Loading)
                t = t + " - Loading...";

            // For example, text "Region" while loading with 3 matching members becomes "Region -
            // Loading...(3)", with no space before the parenthesis.
            if(FilteredOnMembers)
            {
                t = t + "(" + MatchingMembers.Count.ToString() + ")";
            }

            if (IsActive)
                g.DrawString(t, DesignLibraries.GeneralDesign.Instance.DefaultText.Font, DesignLibraries.GeneralDesign.Instance.DefaultText.Brush, x + 7 + icons.Expand.Width + icons.Folder.Width + (level * design.LevelIndent), y + design.ItemPadding.Top);
            else
                g.DrawString(t, DesignLibraries.GeneralDesign.Instance.DefaultText.Font, DesignLibraries.GeneralDesign.Instance.DefaultText.Brush, x + 7 + icons.Expand.Width + icons.Folder.Width + (level * design.LevelIndent), y + design.ItemPadding.Top);
        }
    }
}
