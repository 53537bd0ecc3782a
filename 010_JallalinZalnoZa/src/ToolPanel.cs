/*
 * Builds a single side panel holding two collapsible containers, with value fields at index 0 and
 * split fields at index 1. It fills them from the shared cube structure and rebuilds both lists
 * whenever the structure signals an index change, skipping hidden-license fields and turning
 * hierarchies into nested tree items. The panel splits its height between the containers according
 * to which are maximized. The user can widen it by dragging its left edge, between the minimum
 * width and 500 pixels. Filter-advance events from either list are forwarded with that list's
 * index, and SetFilterFocus routes focus back by the same index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Controls;
using Jallalin.ZalnoZa.Controls.ToolPanelElements;
using Jallalin.ZalnoZa.Controls.ToolPanelElements.FieldListElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;

namespace Jallalin.ZalnoZa {
    /// <summary>
    /// Side panel listing the value and split fields of the current cube structure.
    /// </summary>
    internal class ToolPanel : Panel {
        /// <summary>
        /// Created on first access to Instance; the constructor is private.
        /// </summary>
        private static ToolPanel instance;
        private FieldListViewPanel listMeasure;
        private FieldListViewPanel listSplit;
        private List<GroupContainer> groupContainers;
        private CubeStructure structure;
        /// <summary>
        /// True from a left press near the left edge until the button is released or the mouse
        /// leaves the panel.
        /// </summary>
        private bool resizingFilter;

        internal event FilterSelectNextHandle FilterSelectNext;

        private ToolPanelDesign design = new ToolPanelDesign();

        private ToolPanel() {
            this.BackColor = GeneralDesign.Instance.GlobalBackColor;
            this.MinimumSize = new Size(200, this.MinimumSize.Height);
            structure = CubeStructure.Structure;
            structure.IndexChanged += new CubeStructureEventHandler(structure_IndexChanged);

            listMeasure = new FieldListViewPanel(FieldType.MeasureField);
            listMeasure.FilterSelectNext += new FilterSelectNextHandle(listMeasure_FilterSelectNext);
            listSplit = new FieldListViewPanel(FieldType.SplitField);
            listSplit.FilterSelectNext += new FilterSelectNextHandle(listSplit_FilterSelectNext);

            FetchFields(ref listMeasure, CubeStructure.Structure.Measures);
            FetchFields(ref listSplit, CubeStructure.Structure.Fields);

            // This order fixes index 0 as value items and index 1 as split items, which
            // SetFilterFocus, the forwarding handlers and updateControlSizeAll all rely on.
            groupContainers = new List<GroupContainer>();
            groupContainers.Add(new GroupContainer(listMeasure));
            groupContainers[0].Name = "Value items";
            groupContainers.Add(new GroupContainer(listSplit));
            groupContainers[1].Name = "Split items";

            // Layout is suspended while both containers are added, and ResumeLayout(false) skips
            // an immediate layout pass.
            this.SuspendLayout();
            for (int i = 0; i < groupContainers.Count; i++) {
                this.Controls.Add(groupContainers[i]);
                groupContainers[i].SizeChanged += new EventHandler(containerSizeChanged);
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The list's own index argument is ignored; the panel always reports 1 for the split list.
        /// </summary>
        private void listSplit_FilterSelectNext(int index) {
            if (FilterSelectNext != null) {
                FilterSelectNext(1);
            }
        }

        private void listMeasure_FilterSelectNext(int index) {
            if (FilterSelectNext != null) {
                FilterSelectNext(0);
            }
        }

        /// <summary>
        /// Indexes other than 0 and 1 do nothing.
        /// </summary>
        internal void SetFilterFocus(int index) {
            if (index == 0) {
                listMeasure.SetFilterFocus();
                return;
            }
            if (index == 1) {
                listSplit.SetFilterFocus();
            }
        }

        private void structure_IndexChanged() {
            // When raised off the UI thread, the handler re-posts itself with BeginInvoke and
            // returns, so the lists are only rebuilt on the thread that owns the panel.
            if (this.InvokeRequired) {
                this.BeginInvoke(new MethodInvoker(structure_IndexChanged));
                return;
            }
            FetchFields(ref listMeasure, CubeStructure.Structure.Measures);
            FetchFields(ref listSplit, CubeStructure.Structure.Fields);
        }

        internal static ToolPanel Instance {
            get {
                if (instance == null) {
                    instance = new ToolPanel();
                }
                return instance;
            }
        }

        private void containerSizeChanged(object sender, EventArgs e) {
            updateControlSizeAll();
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && e.X < 5) {
                resizingFilter = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (resizingFilter) {
                // The new width is Width - (e.X - 2), with the right edge kept fixed, clamped to
                // 500 and to MinimumSize.Width. For example, Width 300 and e.X of -48 after
                // dragging left give a width of 350 and move Left by 50.
                if (this.Width - (e.X - 2) > 500) {
                    this.SetBounds(this.Right - 500, this.Top, 500, this.Height);
                } else if (this.Width - (e.X - 2) > this.MinimumSize.Width) {
                    this.SetBounds(this.Left + (e.X - 2), this.Top, this.Width - (e.X - 2), this.Height);
                } else {
                    this.SetBounds(this.Right - this.MinimumSize.Width, this.Top, this.MinimumSize.Width, this.Height);
                }
                // Refresh repaints at once so the panel follows the drag.
                this.Refresh();
                return;
            }
            // Outside a drag, the split cursor marks the 5-pixel grab zone that OnMouseDown
            // checks.
            if (e.X < 5) {
                this.Cursor = Cursors.VSplit;
                return;
            }
            this.Cursor = Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            resizingFilter = false;
        }

        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            this.Cursor = Cursors.Default;
            resizingFilter = false;
        }

        /// <summary>
        /// A null or empty field list returns before ClearListView, so in that case the view keeps
        /// its previous items.
        /// </summary>
        private void FetchFields(ref FieldListViewPanel listView, FieldList fieldList) {
            if (listView == null || fieldList == null || fieldList.Count == 0) {
                return;
            }
            listView.ClearListView();
            foreach (CubeField field in fieldList) {
                if (field.LicenseState != FieldLicenseState.Hide) {
                    if (field is Hierarchy) {
                        ItemHierarchy item = new ItemHierarchy(field);
                        // A hierarchy with exactly this name starts expanded.
                        if (field.Name == "My custom calculated items") {
                            item.IsExpanded = true;
                        }
                        FetchFieldsRecursive(ref item, ((Hierarchy)field).SubFields);
                        listView.AddListViewItem(item);
                    } else {
                        listView.AddListViewItem(new ItemMember(field));
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the constructor and the structure handler, this also calls UpdateListView after
        /// refilling the value list.
        /// </summary>
        public void TestFetch() {
            FetchFields(ref listMeasure, CubeStructure.Structure.Measures);
            listMeasure.UpdateListView();
        }

        /// <summary>
        /// Builds the subtree depth first. Each nested hierarchy is added to its parent before its
        /// own children are filled, and each item gets its Parent link.
        /// </summary>
        private void FetchFieldsRecursive(ref ItemHierarchy hierarchy, FieldList fieldList) {
            if (fieldList == null || fieldList.Count == 0) {
                return;
            }
            foreach (CubeField field in fieldList) {
                if (field.LicenseState != FieldLicenseState.Hide) {
                    if (field is Hierarchy) {
                        ItemHierarchy child = new ItemHierarchy(field);
                        hierarchy.AddChild(child);
                        FetchFieldsRecursive(ref child, ((Hierarchy)field).SubFields);
                        child.Parent = hierarchy;
                    } else {
                        ItemMember member = new ItemMember(field);
                        member.Parent = hierarchy;
                        hierarchy.AddChild(member);
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            e.Graphics.Clear(this.BackColor);
        }

        /// <summary>
        /// Left empty because OnPaint clears the whole area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
        }

        /// <summary>
        /// Container sizes are set before the base layout runs.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent) {
            updateControlSizeAll();
            base.OnLayout(levent);
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// The height left after the padding between containers is split by state. If both are
        /// maximized, values get 33% and split items the rest: Height 600 with 5-pixel top and
        /// bottom padding leaves 590, giving 195 and 395. If one is maximized, it takes all but the
        /// other's minimum height. If neither is, sizes stay as they are and only the locations are
        /// updated.
        /// </summary>
        private void updateControlSizeAll() {
            int availableHeight = this.Height - (groupContainers.Count - 1) * (design.ContainerPadding.Top + design.ContainerPadding.Bottom);
            int width = this.Width - design.ContainerPadding.Left - design.ContainerPadding.Right;
            double measureShare = 0.33;
            if (groupContainers[0].Maximized && groupContainers[1].Maximized) {
                groupContainers[0].Size = new Size(width, (int)Math.Round(measureShare * availableHeight));
                groupContainers[1].Size = new Size(width, availableHeight - groupContainers[0].Height);
            } else if (groupContainers[0].Maximized && !groupContainers[1].Maximized) {
                availableHeight -= groupContainers[1].MinimumSize.Height;
                groupContainers[0].Size = new Size(width, availableHeight);
            } else if (!groupContainers[0].Maximized && groupContainers[1].Maximized) {
                availableHeight -= groupContainers[0].MinimumSize.Height;
                groupContainers[1].Size = new Size(width, availableHeight);
            }
            groupContainers[0].Location = new Point(design.ContainerPadding.Left, 0);
            // The split container sits below the value container plus the bottom and top padding.
            groupContainers[1].Location = new Point(design.ContainerPadding.Left, groupContainers[0].Height + design.ContainerPadding.Bottom + design.ContainerPadding.Top);
        }
    }
}
