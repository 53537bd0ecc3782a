// Stand-in for ObjectListView's TreeListView, OLVColumn and FormatCellEventArgs (namespace
// BrightIdeasSoftware), with only the members CubeBrowser's map layer page calls. It is a plain
// WinForms ListView in Details view: the rows are the Roots and, indented, their children (all
// shown expanded), each cell is read through its column's AspectGetter, a bool cell of a
// CheckBoxes column shows a check mark, and a click on it writes the opposite value through the
// column's AspectPutter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    public delegate void AspectPutterDelegate(object rowObject, object newValue);

    public delegate bool CanExpandGetterDelegate(object model);

    public delegate IEnumerable ChildrenGetterDelegate(object model);

    public class OLVColumn : ColumnHeader
    {
        public AspectGetterDelegate AspectGetter { get; set; }

        public AspectPutterDelegate AspectPutter { get; set; }

        public bool CheckBoxes { get; set; }

        public HorizontalAlignment? HeaderTextAlign { get; set; }

        public Rectangle? CellPadding { get; set; }

        public StringAlignment? CellVerticalAlignment { get; set; }

        public bool Groupable { get; set; } = true;

        /// <summary>
        /// The cell text: a check mark for a bool in a CheckBoxes column, blank for null.
        /// </summary>
        internal string CellText(object model)
        {
            object value = AspectGetter == null ? null : AspectGetter(model);
            if (value == null)
                return "";
            if (CheckBoxes && value is bool)
                return (bool)value ? "\u2611" : "\u2610";
            return value.ToString();
        }
    }

    public class FormatCellEventArgs : EventArgs
    {
        public FormatCellEventArgs(object model, ListViewItem.ListViewSubItem subItem)
        {
            Model = model;
            SubItem = subItem;
        }

        public object Model { get; }

        public ListViewItem.ListViewSubItem SubItem { get; }
    }

    public class TreeListView : ListView, ISupportInitialize
    {
        private IEnumerable roots;

        public TreeListView()
        {
            View = View.Details;
            FullRowSelect = true;
        }

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();

        public CanExpandGetterDelegate CanExpandGetter { get; set; }

        public ChildrenGetterDelegate ChildrenGetter { get; set; }

        public bool HierarchicalCheckboxes { get; set; }

        public bool UseCellFormatEvents { get; set; }

        public Color AlternateRowBackColor { get; set; }

        /// <summary>
        /// ObjectListView draws its own rows; here the ListView draws them, so this is only kept.
        /// </summary>
        public new bool OwnerDraw { get; set; }

        /// <summary>
        /// The rows are real ListView items here, so the ListView's virtual mode stays off.
        /// </summary>
        public new bool VirtualMode { get; set; }

        public TreeRenderer TreeColumnRenderer { get; } = new TreeRenderer();

        public event EventHandler<FormatCellEventArgs> FormatCell;

        public IEnumerable Roots
        {
            get { return roots; }
            set
            {
                roots = value;
                RebuildRows();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>
        /// Lists the roots and their children depth first, reading every cell again.
        /// </summary>
        public void RebuildRows()
        {
            BeginUpdate();
            Items.Clear();
            if (roots != null)
                foreach (object root in roots)
                    addRow(root, 0);
            EndUpdate();
        }

        private void addRow(object model, int depth)
        {
            List<OLVColumn> columns = columnsInOrder();
            ListViewItem item = new ListViewItem { Tag = model, IndentCount = depth, UseItemStyleForSubItems = false };
            for (int i = 0; i < columns.Count; i++)
            {
                string text = columns[i].CellText(model);
                if (i == 0)
                    item.Text = text;
                else
                    item.SubItems.Add(text);
            }
            if (AlternateRowBackColor != Color.Empty && Items.Count % 2 == 1)
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    subItem.BackColor = AlternateRowBackColor;
            if (UseCellFormatEvents && FormatCell != null)
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
                    FormatCell(this, new FormatCellEventArgs(model, subItem));
            Items.Add(item);

            if (CanExpandGetter != null && ChildrenGetter != null && CanExpandGetter(model))
            {
                IEnumerable children = ChildrenGetter(model);
                if (children != null)
                    foreach (object child in children)
                        addRow(child, depth + 1);
            }
        }

        private List<OLVColumn> columnsInOrder()
        {
            List<OLVColumn> columns = new List<OLVColumn>();
            foreach (ColumnHeader header in Columns)
                if (header is OLVColumn)
                    columns.Add((OLVColumn)header);
            return columns;
        }

        /// <summary>
        /// A click on a check mark writes the opposite value through the column's AspectPutter.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            if (hit.Item == null || hit.SubItem == null)
                return;
            int index = hit.Item.SubItems.IndexOf(hit.SubItem);
            List<OLVColumn> columns = columnsInOrder();
            if (index < 0 || index >= columns.Count)
                return;
            OLVColumn column = columns[index];
            object value = column.AspectGetter == null ? null : column.AspectGetter(hit.Item.Tag);
            if (!column.CheckBoxes || !(value is bool) || column.AspectPutter == null)
                return;
            column.AspectPutter(hit.Item.Tag, !(bool)value);
            RebuildRows();
        }

        /// <summary>
        /// ObjectListView's tree column renderer; the ListView here indents instead of drawing
        /// lines, so the pen is only kept.
        /// </summary>
        public class TreeRenderer
        {
            public Pen LinePen { get; set; }
        }
    }
}
