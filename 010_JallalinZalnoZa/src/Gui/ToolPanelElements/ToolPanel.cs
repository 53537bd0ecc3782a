/*
 * A single shared panel holds two stacked groups: one lists value (measure) fields and one lists
 * split fields. Both are filled from the shared CubeStructure and filled again whenever it raises
 * IndexChanged. Construction starts a glossary request to the core API, which fills quickInfoTable
 * with description text keyed by item id. Construction also turns each field list into
 * ItemHierarchy and ItemMember trees, leaving out fields whose license state is Hide. Each layout
 * pass and each group size change recomputes the group sizes from their Maximized flags. Dragging
 * the left 5-pixel strip resizes the panel between its minimum width and 500 pixels.
 */
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Design.DesignLibraries;
using Jallalin.ZalnoZa.Gui.ToolPanelElements.FieldListElements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Auth.Business;
using WelleLia.CoreApiClient;
using WelleLia.CoreApiClient.Models;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.ToolPanelElements
{
    internal class ToolPanel : Panel
    {
        #region Fields

            /// <summary>
            /// Backing field for Instance. It is created on the first read of Instance, so every
            /// caller shares one panel.
            /// </summary>
            private static ToolPanel instance;

            private FieldListViewPanel listMeasure;
            private FieldListViewPanel listSplit;

            /// <summary>
            /// Index 0 is the value group and index 1 the split group. updateControlSizeAll reads
            /// both by index, so the list must hold at least two entries.
            /// </summary>
            private List<GroupContainer> groupContainers;
        
            /// <summary>
            /// Re-entry guard for updateControlSize. That method calls itself with a smaller index
            /// when the space left gets too small.
            /// </summary>
            private bool updateingSize = false;

            private CubeStructure structure;

            private ToolPanelDesign design = new ToolPanelDesign();
            /// <summary>
            /// Set by a left-button press inside the left 5-pixel strip and cleared on mouse-up or
            /// mouse-leave. While it is set, mouse moves resize the panel instead of updating the
            /// cursor.
            /// </summary>
            private bool resizingFilter = false;
        #endregion
        #region Fields for file control

            /// <summary>
            /// Filled by AddItemsToDescriptionTable. The first text seen for an id stays, later
            /// duplicates are ignored, and a null text is stored as an empty string.
            /// </summary>
            public Dictionary<uint, string> quickInfoTable = new Dictionary<uint, string>();

            /// <summary>
            /// Raised with 0 when the value list asks to move to the next filter and with 1 when
            /// the split list asks.
            /// </summary>
            internal event FilterSelectNextHandle FilterSelectNext;

        #endregion

        #region Constructors

            /// <summary>
            /// Private, so the only way to get a panel is through Instance.
            /// </summary>
            private ToolPanel()
            {
                // The call is not awaited. The constructor goes on while the request runs, so
                // quickInfoTable can still be empty when the lists first appear.
                SetGlossaryAsync();

                this.BackColor = GeneralDesign.Instance.GlobalBackColor;

                this.MinimumSize = new Size(200, this.MinimumSize.Height);

                // Bind structure to ToolBar
                structure = CubeStructure.Structure;
                // Subscribed before the first fill, so any later index change refills both lists.
                structure.IndexChanged += new CubeStructureEventHandler(structure_IndexChanged);

                listMeasure = new FieldListViewPanel(FieldType.MeasureField);
                    listMeasure.FilterSelectNext += new FilterSelectNextHandle(listMeasure_FilterSelectNext);
                // Fetch the fields from the cubestructure. This will fetch MeasureFields and LevelHierarchies and put into their respective ListViews
                listSplit = new FieldListViewPanel(FieldType.SplitField);
                    listSplit.FilterSelectNext += new FilterSelectNextHandle(listSplit_FilterSelectNext);

                // FetchFields returns early on a null or empty list, so a structure with no fields
                // at this point leaves the list blank.
                FetchFields(ref listMeasure, CubeStructure.Structure.Measures);
                FetchFields(ref listSplit, CubeStructure.Structure.Fields);

                groupContainers = new List<GroupContainer>();

                groupContainers.Add(new GroupContainer(listMeasure));
                groupContainers[0].Name = "Value items";
                groupContainers.Add(new GroupContainer(listSplit));
                groupContainers[1].Name = "Split items";

                // Both groups are added while layout is suspended. ResumeLayout(false) does not
                // force a layout pass at once, so sizing waits for the next layout request.
                this.SuspendLayout();

                for (int i = 0; i < groupContainers.Count; i++)
                {
                    Controls.Add(groupContainers[i]);
                    // A size change in either group reruns the full size pass and repaints the
                    // panel.
                    groupContainers[i].SizeChanged += new EventHandler(containerSizeChanged);
                }

                this.ResumeLayout(false);
            }

        /// <summary>
        /// Builds an API client from the current auth token and asks for glossary page "1" of the
        /// active cube. Split items are added before value items, so when both share an id the
        /// split item's text is the one kept.
        /// </summary>
        public async void SetGlossaryAsync()
        {
            // Any exception from the token, the request or the reading of the result is caught and
            // nothing more is done. Entries added before the failure stay in the table.
            try
            {
                CoreApiClientCredentials clientCredentials = new CoreApiClientCredentials(AuthServer.Instance.GetAuthToken())
                {
                };

                HttpClient httpClient = new HttpClient();

                httpClient.Timeout = TimeSpan.FromMinutes(10.0);

                var coreApi = new WelleLiaCoreAPI(clientCredentials, httpClient, true)
                {
                    BaseUri = new Uri(Settings.Default.CoreApiURL),
                };

                var glossaryAPI = new Glossary(coreApi);

                var pageItemViewModel = await glossaryAPI.GetDataAsync("1", UserLicense.Instance.ActiveCube.Id);

                foreach (GlossaryPageItemViewModel gloItem in pageItemViewModel.SplitItems)
                {
                    AddItemsToDescriptionTable(gloItem);
                }

                foreach (GlossaryPageItemViewModel gloItem in pageItemViewModel.ValueItems)
                {
                    AddItemsToDescriptionTable(gloItem);
                }

            }
            catch
            {
            }
        }

            /// <summary>
            /// Walks depth first: it adds this node if it has an id not yet in the table, then
            /// recurses into SubItems. A node without an id adds nothing, but its children are
            /// still visited.
            /// </summary>
            public void AddItemsToDescriptionTable(GlossaryPageItemViewModel glo)
            {
                if (glo.Id.HasValue)
                {
                    if (!quickInfoTable.ContainsKey((uint)glo.Id.Value))
                    {
                        quickInfoTable.Add((uint)glo.Id.Value, glo.Text ?? String.Empty);
                    }
                }


                //The recursive algoithm to iterate through all the subcells
                if (glo.SubItems != null)
                {
                    foreach (GlossaryPageItemViewModel subGlo in glo.SubItems)
                    {
                        AddItemsToDescriptionTable(subGlo);
                    }
                }
            }

            /// <summary>
            /// The index argument is not used. The event is raised again with this list's position,
            /// 1.
            /// </summary>
            private void listSplit_FilterSelectNext(int index)
            {
                if (FilterSelectNext != null)
                    FilterSelectNext(1);
            }

            private void listMeasure_FilterSelectNext(int index)
            {
                if (FilterSelectNext != null)
                    FilterSelectNext(0);
            }

            /// <summary>
            /// 0 focuses the value list's filter and 1 the split list's filter. Any other value
            /// does nothing.
            /// </summary>
            internal void SetFilterFocus(int index)
            {
                if (index == 0)
                    listMeasure.SetFilterFocus();
                else if (index == 1)
                    listSplit.SetFilterFocus();
            }

        #endregion

        #region Events

            /// <summary>
            /// The event can arrive off the UI thread. In that case the method queues itself on the
            /// UI thread with BeginInvoke and returns, and the queued call does the refill.
            /// </summary>
            private void structure_IndexChanged()
            {
                if (InvokeRequired)
                {
                    BeginInvoke(new MethodInvoker(structure_IndexChanged));
                    return;
                }
                FetchFields(ref listMeasure, CubeStructure.Structure.Measures);
                FetchFields(ref listSplit, CubeStructure.Structure.Fields);
            }
        #endregion
        #region Properties

            /// <summary>
            /// Builds the panel on the first read, and every later read returns that same panel.
            /// </summary>
            internal static ToolPanel Instance
            {
                get
                {
                    if (instance == null)
                        instance = new ToolPanel();

                    return instance;
                }
            }

        #endregion
        #region UI functions

            private void containerSizeChanged(object sender, EventArgs e)
            {
                updateControlSizeAll();

                Invalidate();
            }

            /// <summary>
            /// Only a left-button press within 5 pixels of the left edge starts a resize.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);

                if (e.Button == MouseButtons.Left)
                    if (e.X < 5)
                        resizingFilter = true;
            }

            /// <summary>
            /// The right edge stays fixed and the width becomes Width-(X-2), clamped to
            /// [MinimumSize.Width, 500]. For example, Width 300, minimum 200 and X 52 give 250, so
            /// the left edge moves right by 50. With X -300 the result is 602, which clamps to 500.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);

                if (resizingFilter)
                {
                    if (Width - (e.X - 2) > 500)
                        SetBounds(Right - 500, Top, 500, Height);
                    else if (Width - (e.X - 2) > MinimumSize.Width)
                        SetBounds(Left + (e.X - 2), Top, Width - (e.X - 2), Height);
                    else
                        SetBounds(Right - MinimumSize.Width, Top, MinimumSize.Width, Height);

                    // Repaints at once so the panel follows the drag smoothly.
                    Refresh();
                }
                else
                {
                    // Outside a drag, the cursor shows the splitter shape only over the strip that
                    // can start a resize.
                    if (e.X < 5)
                        this.Cursor = Cursors.VSplit;
                    else
                        this.Cursor = Cursors.Default;
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                resizingFilter = false;
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                this.Cursor = Cursors.Default;
                resizingFilter = false;
            }

        #endregion

            /// <summary>
            /// Clears the list and refills it, but the early returns on a null view or a null or
            /// empty field list leave the old items in place. Hierarchy fields become ItemHierarchy
            /// trees and other fields become ItemMember. Top-level items get no Parent, and the ref
            /// is never reassigned.
            /// </summary>
            private void FetchFields(ref FieldListViewPanel listView, FieldList fieldList)
            {
                if (listView == null)
                {
                    return;
                }

                if (fieldList == null)
                {
                    return;
                }

                if (fieldList.Count == 0)
                {
                    return;
                }

                listView.ClearListView();
                foreach (CubeField nextField in fieldList)
                {
                    if (nextField.LicenseState != FieldLicenseState.Hide)
                    {
                        if (nextField is Hierarchy)
                        {
                            ItemHierarchy newHierarchy = new ItemHierarchy(nextField);
                            // A hierarchy with exactly this name starts expanded.
                            if (nextField.Name == "My custom calculated items")
                            {
                                newHierarchy.IsExpanded = true;
                            }
                            FetchFieldsRecursive(ref newHierarchy, ((Hierarchy) nextField).SubFields);
                            listView.AddListViewItem(newHierarchy);
                        }
                        else
                        {
                            listView.AddListViewItem(new ItemMember(nextField));
                        }
                    }
                }
            }

            /// <summary>
            /// Refills the value list and then calls UpdateListView, which FetchFields itself does
            /// not call.
            /// </summary>
            public void TestFetch()
            {
                FetchFields(ref listMeasure, CubeStructure.Structure.Measures);
                listMeasure.UpdateListView();
            }

            /// <summary>
            /// Filters children the same way as FetchFields, one level down, and sets Parent on
            /// each child. A nested hierarchy is filled before its own Parent is set.
            /// </summary>
            private void FetchFieldsRecursive(ref ItemHierarchy hierarchy, FieldList fieldList)
            {
                if (fieldList == null || fieldList.Count == 0) return;

                foreach (CubeField nextField in fieldList)
                {
                    if (nextField.LicenseState != FieldLicenseState.Hide)
                    {
                        if (nextField is Hierarchy)
                        {
                            ItemHierarchy newHierarchy = new ItemHierarchy(nextField);
                            hierarchy.AddChild(newHierarchy);
                            FetchFieldsRecursive(ref newHierarchy, ((Hierarchy) nextField).SubFields);
                            newHierarchy.Parent = hierarchy;
                        }
                        else
                        {
                            ItemMember newMember = new ItemMember(nextField);
                            newMember.Parent = hierarchy;
                            hierarchy.AddChild(newMember);
            }
        }
                }
            }

        #region Override

            /// <summary>
            /// OnPaintBackground does nothing, so this clear is the only background fill for the
            /// panel.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(BackColor);
            }

            protected override void OnPaintBackground(PaintEventArgs e) { }

            /// <summary>
            /// Groups are sized before the base layout runs, so the base pass works with the new
            /// sizes.
            /// </summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                updateControlSizeAll();
                base.OnLayout(levent);
            }

            protected override void OnSizeChanged(EventArgs e)
            {
                base.OnSizeChanged(e);
            }
            
            /// <summary>
            /// With two groups, height is the panel height minus one gap of top plus bottom
            /// padding. If both groups are maximized, the first gets 33% and the second the rest:
            /// height 600 and padding 10 give 590, then 195 and 395. If only one is maximized, it
            /// gets height minus the other's minimum height and the other keeps its size. If
            /// neither is maximized, only the positions change.
            /// </summary>
            private void updateControlSizeAll()
            {
                // height for maximized groups
                int height = this.Height - (groupContainers.Count - 1) * (design.ContainerPadding.Top + design.ContainerPadding.Bottom);
                int width  = this.Width  - design.ContainerPadding.Left - design.ContainerPadding.Right;
                double maximizedContainerMaxSize = 0.33;

                if (groupContainers[0].Maximized && groupContainers[1].Maximized)
                {
                    groupContainers[0].Size = new Size(width, (int)Math.Round(maximizedContainerMaxSize * height));
                    groupContainers[1].Size = new Size(width, height - groupContainers[0].Height);
                }
                else if (groupContainers[0].Maximized && (!groupContainers[1].Maximized))
                {
                    height -= groupContainers[1].MinimumSize.Height;
                    groupContainers[0].Size = new Size(width, height);
                } 
                else if ((!groupContainers[0].Maximized) && groupContainers[1].Maximized)
                {
                    height -= groupContainers[0].MinimumSize.Height;
                    groupContainers[1].Size = new Size(width, height);
                }

                groupContainers[0].Location = new Point(design.ContainerPadding.Left, 0);
                // The second group goes below the first, separated by bottom plus top padding.
                groupContainers[1].Location = new Point(design.ContainerPadding.Left, groupContainers[0].Height + design.ContainerPadding.Bottom + design.ContainerPadding.Top);
            }

            /// <summary>
            /// Sizes groups from groupContainerIndex on. The space is the panel height minus the
            /// gaps, the heights of earlier groups and the minimum heights of later groups that are
            /// not maximized. That space is split evenly among the maximized groups, and groups
            /// whose MaximumSize is below the share are capped. If the share drops under 80, the
            /// method starts again one index earlier.
            /// </summary>
            private void updateControlSize(int groupContainerIndex)
            {
                if (updateingSize) return;
                updateingSize = true;

                double space = this.Height - (groupContainers.Count - 1) * (design.ContainerPadding.Top + design.ContainerPadding.Bottom);

                for (int i = 0; i < groupContainerIndex; i++)
                    space -= groupContainers[i].Height;

                int width = this.Width - design.ContainerPadding.Left - design.ContainerPadding.Right;
                int innerSize = 0;
                int subtracted = 0;

                for (int i = groupContainerIndex; i < groupContainers.Count; i++)
                {
                    if (!groupContainers[i].Maximized)
                    {
                        space -= groupContainers[i].MinimumSize.Height;
                        subtracted++;
                    }
                }

                // For example, 400 pixels of space and two maximized groups give each group 200.
                if (groupContainers.Count - groupContainerIndex - subtracted > 0) innerSize = (int)Math.Floor(space / (groupContainers.Count - groupContainerIndex - subtracted));

                for (int i = groupContainerIndex; i < groupContainers.Count; i++)
                {
                    if (groupContainers[i].Maximized)
                    {
                        if (groupContainers[i].MaximumSize.Height > 0)
                        {
                            if (groupContainers[i].MaximumSize.Height < innerSize)
                            {
                                groupContainers[i].Size = new Size(width, groupContainers[i].MaximumSize.Height);
                                // A capped group's height leaves the pool, so the remaining
                                // maximized groups split what is left.
                                space -= groupContainers[i].Height;
                                subtracted++;

                                // Every remaining group is capped, so there is nothing left to
                                // share.
                                if (groupContainers.Count - groupContainerIndex - subtracted <= 0) break;
                                innerSize = (int)Math.Floor(space / (groupContainers.Count - groupContainerIndex - subtracted));
                            }
                        }
                    }
                }

                if (groupContainers.Count - groupContainerIndex - subtracted > 0)
                {
                    for (int i = groupContainerIndex; i < groupContainers.Count; i++)
                    {
                        if (groupContainers[i].Maximized)
                        {
                            if (groupContainers[i].MaximumSize.Height != 0)
                                if (groupContainers[i].MaximumSize.Height < innerSize) continue;
                            // Groups earlier than the index are resized too when the share becomes
                            // too small. At index 0 the small share is used as it is.
                            if (innerSize < 80 && groupContainerIndex > 0)
                            {
                                updateingSize = false;
                                updateControlSize(groupContainerIndex - 1);
                                return;
                            }
                            else
                                groupContainers[i].Size = new Size(width, innerSize);
                        }
                    }
                }

                // Starts at minus the top padding, so the first group lands at 0.
                int pos = -design.ContainerPadding.Top;

                for (int i = 0; i < groupContainers.Count; i++)
                {
                    pos += design.ContainerPadding.Top;

                    // Groups before the index keep their location, but every group's height still
                    // moves pos forward.
                    if (i >= groupContainerIndex) groupContainers[i].Location = new Point(design.ContainerPadding.Left, pos);

                    pos += groupContainers[i].Height;
                    pos += design.ContainerPadding.Bottom;
                }

                updateingSize = false;
            }

        #endregion
    }
}
