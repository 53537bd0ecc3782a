// Stand-in for Telerik UI for WinForms' RadTreeView, RadTreeNode and their event arguments
// (Telerik.WinControls.UI), with only the members CubeBrowser's template dialog calls. It is a
// plain WinForms TreeView underneath: each RadTreeNode owns a TreeNode, and a node made
// invisible is taken out of its parent's TreeNodeCollection until it is made visible again.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Tree events come back to the wrapper through each TreeNode's Tag, and a node's image and
    /// expanded state are kept on the RadTreeNode and replayed by applyState whenever Place puts
    /// its TreeNode back into the tree. Unlike Telerik, which draws its own themed node elements,
    /// drawing, selection and keyboard handling here are plain WinForms TreeView behaviour.
    /// </summary>
    public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; }
    }

    /// <summary>
    /// Telerik's layout root; the dialog only sets its bounds, which WinForms' own layout replaces.
    /// </summary>
    public class RootRadElement
    {
        public Rectangle ControlBounds { get; set; }
    }

    public class RadTreeView : Control, System.ComponentModel.ISupportInitialize
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ImageList images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };

        public RadTreeView()
        {
            tree.ImageList = images;
            Controls.Add(tree);
            Nodes = new RadTreeNodeCollection(tree.Nodes);
            tree.AfterExpand += (s, e) => raiseExpandedChanged(e.Node, true);
            tree.AfterCollapse += (s, e) => raiseExpandedChanged(e.Node, false);
            tree.NodeMouseDoubleClick += (s, e) =>
            {
                RadTreeNode node = e.Node.Tag as RadTreeNode;
                if (node != null && NodeMouseDoubleClick != null)
                    NodeMouseDoubleClick(this, new RadTreeViewEventArgs(node));
            };
        }

        public event RadTreeViewEventHandler NodeExpandedChanged;

        public event RadTreeViewEventHandler NodeMouseDoubleClick;

        public RadTreeNodeCollection Nodes { get; }

        public RadTreeNode SelectedNode
        {
            get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as RadTreeNode; }
        }

        public RootRadElement RootElement { get; } = new RootRadElement();

        // The dialog's designer code brackets its settings with these; nothing to defer here.
        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>
        /// Extra pixels between rows (Telerik adds them to the item height).
        /// </summary>
        public int SpacingBetweenNodes
        {
            get { return spacing; }
            set
            {
                spacing = value;
                tree.ItemHeight = Math.Max(1, Font.Height + 3 + value);
            }
        }

        private int spacing;

        public override Color BackColor
        {
            get { return tree.BackColor; }
            set { tree.BackColor = value; }
        }

        private void raiseExpandedChanged(TreeNode treeNode, bool expanded)
        {
            RadTreeNode node = treeNode.Tag as RadTreeNode;
            if (node == null)
                return;
            node.expanded = expanded;
            if (NodeExpandedChanged != null)
                NodeExpandedChanged(this, new RadTreeViewEventArgs(node));
            node.applyImage();
        }

        /// <summary>
        /// Key of an image in the tree's image list, adding it on first use.
        /// </summary>
        internal string ImageKey(Image image)
        {
            string key = "i" + RuntimeHelpers.GetHashCode(image);
            if (!images.Images.ContainsKey(key))
            {
                // The image list takes its size from the first image added, so every node image is
                // drawn at that one size, whereas Telerik shows each node's image at its own size.
                if (images.Images.Count == 0)
                    images.ImageSize = image.Size;
                images.Images.Add(key, image);
            }
            return key;
        }
    }

    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly TreeNodeCollection target;

        internal RadTreeNodeCollection(TreeNodeCollection target)
        {
            this.target = target;
        }

        protected override void InsertItem(int index, RadTreeNode item)
        {
            base.InsertItem(index, item);
            item.owner = this;
            Place(item);
        }

        protected override void RemoveItem(int index)
        {
            RadTreeNode item = this[index];
            item.TreeNode.Remove();
            item.owner = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (RadTreeNode item in this)
            {
                item.TreeNode.Remove();
                item.owner = null;
            }
            base.ClearItems();
        }

        protected override void SetItem(int index, RadTreeNode item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        /// <summary>
        /// Puts a visible node's TreeNode among its visible siblings, in collection order; takes an
        /// invisible one out.
        /// </summary>
        internal void Place(RadTreeNode item)
        {
            if (item.TreeNode.Parent != null || item.TreeNode.TreeView != null)
                item.TreeNode.Remove();
            if (!item.Visible)
                return;
            int position = 0;
            foreach (RadTreeNode sibling in this)
            {
                if (sibling == item)
                    break;
                if (sibling.Visible)
                    position++;
            }
            target.Insert(position, item.TreeNode);
            item.applyState();
        }
    }

    public class RadTreeNode
    {
        internal readonly TreeNode TreeNode;
        internal RadTreeNodeCollection owner;
        internal bool expanded;
        private bool visible = true;
        private Image image;

        public RadTreeNode(string text)
        {
            TreeNode = new TreeNode(text) { Tag = this };
            Nodes = new RadTreeNodeCollection(TreeNode.Nodes);
        }

        public RadTreeNodeCollection Nodes { get; }

        public string Text
        {
            get { return TreeNode.Text; }
            set { TreeNode.Text = value; }
        }

        public object Tag { get; set; }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                applyImage();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                if (owner != null)
                    owner.Place(this);
            }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        public void Expand()
        {
            expanded = true;
            TreeNode.Expand();
        }

        public void Collapse()
        {
            expanded = false;
            TreeNode.Collapse();
        }

        /// <summary>
        /// Re-applies image and expansion (and those of the children) once the node is in a tree.
        /// </summary>
        internal void applyState()
        {
            applyImage();
            if (expanded)
                TreeNode.Expand();
            else
                TreeNode.Collapse();
            foreach (RadTreeNode child in Nodes)
                if (child.Visible)
                    child.applyState();
        }

        internal void applyImage()
        {
            RadTreeView view = TreeNode.TreeView == null ? null : TreeNode.TreeView.Parent as RadTreeView;
            if (view == null || image == null)
                return;
            string key = view.ImageKey(image);
            TreeNode.ImageKey = key;
            TreeNode.SelectedImageKey = key;
        }
    }
}
