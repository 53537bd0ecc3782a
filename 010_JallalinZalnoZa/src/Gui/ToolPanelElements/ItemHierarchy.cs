/*
 * Implements a tree node in the tool panel that keeps three child lists: every child, the children
 * marked active, and the children currently visible. Adding the first active child first marks
 * this node active in its parent, and removing the last one unmarks it, so activity spreads up the
 * chain of Parent nodes. Draw paints a selected or hovered background, then the folder and expand
 * icons (or a field icon when there are no children), then the text indented by level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jallalin.ZalnoZa.Datastructure;
using System.Windows.Forms;
using System.Linq;
using Jallalin.ZalnoZa.Design;
using DesignLibraries = Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    class ItemHierarchy : ToolPanelItem
    {
        #region Variables
        /// <summary>
        /// Read by Draw to choose between the collapse and open-folder icons and the expand and
        /// closed-folder icons.
        /// </summary>
        private bool expanded;

        /// <summary>
        /// List of all childItems
        /// </summary>
        private List<ToolPanelItem> children = new List<ToolPanelItem>();

        /// <summary>
        /// List of childItems that have activeChildren.Count > 0
        /// </summary>
        private List<ToolPanelItem> activeChildren = new List<ToolPanelItem>();

        /// <summary>
        /// List of childItems that are visible
        /// </summary>
        private List<ToolPanelItem> visibleChildren = new List<ToolPanelItem>();

        #endregion

        #region Constructors
        internal ItemHierarchy(CubeField field)
            : base(field)
        {
        }
        #endregion

        #region Children
        internal List<ToolPanelItem> Children()
        {
            return children;
        }
        internal List<ToolPanelItem> VisibleChildren()
        {
            return visibleChildren;
        }
        /// <summary>
        /// Null and duplicates are ignored. For example, with root R above A: the first call
        /// A.AddActiveChild(L) first runs R.AddActiveChild(A), and then adds L. A second leaf M
        /// finds the count at 1 and does not notify R again.
        /// </summary>
        internal void AddActiveChild(ToolPanelItem item)
        {
            if (item == null || activeChildren.Contains(item))
                return;

            // Only if there are no activeChilds, activate this one
            if (activeChildren.Count == 0 && Parent != null)
                Parent.AddActiveChild(this);

            activeChildren.Add(item);
        }
        /// <summary>
        /// The parent is notified only once this list becomes empty.
        /// </summary>
        internal void RemoveActiveChild(ToolPanelItem item)
        {
            if (item == null || !activeChildren.Contains(item))
                return;

            // Remove child
            activeChildren.Remove(item);

            // Only if there are no activeChilds, deactivate this
            if (activeChildren.Count == 0 && Parent != null)
                Parent.RemoveActiveChild(this);
        }

        internal void AddVisibleChild(ToolPanelItem item)
        {
            // Only null is rejected here; there is no presence check as there is on removal.
            if (item == null)
                return;

            visibleChildren.Add(item);
        }

        internal void RemoveVisibleChild(ToolPanelItem item)
        {
            if (item == null || !visibleChildren.Contains(item))
                return;

            // Remove child
            visibleChildren.Remove(item);
        }

        #endregion

        #region Properties
        internal bool IsExpanded
        {
            get { return expanded; }
            set { expanded = value; }
        }
        #endregion

        internal bool HasChildren()
        {
            if (children == null)
            {
                return false;
            }
            return children.Count > 0;
        }

        /// <summary>
        /// The child is placed one level deeper than this node (level 2 gives 3) and starts out
        /// listed as visible.
        /// </summary>
        internal void AddChild(ToolPanelItem child)
        {
            child.Level = level + 1;
            children.Add(child);
            AddVisibleChild(child);
        }

        /// <summary>
        /// Returns null for an index out of range instead of throwing.
        /// </summary>
        internal ToolPanelItem getChild(int index)
        {
            if (children == null)
                return null;
            else if (index < 0 || index >= children.Count)
                return null;

            return children[index];
        }

        internal override void Draw(Graphics g)
        {
            // Selection takes precedence over hover. The left and right caps are drawn at their
            // own width for the full Height, and the center piece fills InnerRectangle.
            if (selected == true)
            {
                g.DrawImage(images.BackgroundLeft.MouseDown, x, y, images.BackgroundLeft.Image.Width, Height);
                g.DrawImage(images.BackgroundCenter.MouseDown, InnerRectangle, new Rectangle(0, 0, images.BackgroundCenter.Image.Width, images.BackgroundCenter.Image.Height), GraphicsUnit.Pixel, design.Attributes);
                g.DrawImage(images.BackgroundRight.MouseDown, x + width - images.BackgroundRight.Image.Width, y, images.BackgroundRight.Image.Width, Height);
            }
            else if (mouseOver == true)
            {
                g.DrawImage(images.BackgroundLeft.MouseOver, x, y, images.BackgroundLeft.Image.Width, Height);
                g.DrawImage(images.BackgroundCenter.MouseOver, InnerRectangle, new Rectangle(0, 0, images.BackgroundCenter.Image.Width, images.BackgroundCenter.Image.Height), GraphicsUnit.Pixel, design.Attributes);
                g.DrawImage(images.BackgroundRight.MouseOver, x + width - images.BackgroundRight.Image.Width, y, images.BackgroundRight.Image.Width, Height);
            }
            if (HasChildren() == true)
            {
                if (IsExpanded == true)
                {
                    g.DrawImage(icons.Collapse, iconGroup);
                    g.DrawImage(icons.FolderOpen, icon);
                }
                else
                {
                    g.DrawImage(icons.Expand, iconGroup);
                    g.DrawImage(icons.Folder, icon);
                }
            }
            else
            {
                // Leaves get a field icon shifted right by the width of the expand icon plus level
                // × LevelIndent, so they line up with the folder icons of sibling nodes.
                g.DrawImage(icons.Field, new Rectangle(x + 7 + icons.Expand.Width + level * design.LevelIndent, y + 2, icons.Field.Width, icons.Field.Height));
            }
            // Draw Title
            if (activeChildren.Count > 0)
                g.DrawString(text, DesignLibraries.GeneralDesign.Instance.DefaultText.Font, DesignLibraries.GeneralDesign.Instance.DefaultText.Brush, x + 7 + icons.Expand.Width + icons.Folder.Width + (level * design.LevelIndent), y + design.ItemPadding.Top);
            else
                g.DrawString(text, DesignLibraries.GeneralDesign.Instance.DefaultText.Font, DesignLibraries.GeneralDesign.Instance.DefaultText.Brush, x + 7 + icons.Expand.Width + icons.Folder.Width + (level * design.LevelIndent), y + design.ItemPadding.Top);
        }
    }
}
