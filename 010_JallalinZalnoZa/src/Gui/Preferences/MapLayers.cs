/*
 * Preference page that shows map layers as a tree with checkbox columns for visibility and legend.
 * Toggling a box collects the GUIDs affected: the node itself, every descendant of a folder, and
 * ancestors. Ancestors are all added when checking; when unchecking, one is added only while no
 * other child of it stays listed. refreshGUI then adds those GUIDs to, or removes them from, the
 * active tab's GUID list, calls SetLayers and repaints. Checking visibility runs refreshGUI on a
 * BackgroundWorker behind a modal loading form, and the worker's completion raises
 * LoadingLayerFinished; unchecking runs synchronously and also unloads the affected layers.
 */
namespace Jallalin.ZalnoZa.Gui.Preferences
{
    using BrightIdeasSoftware;
    using DataView.MapEssentials;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;

    public class MapLayers : UserControl
    {
        public delegate void LoadingLayerFinishedDelegate();
        public event LoadingLayerFinishedDelegate LoadingLayerFinished;
        /// <summary>
        /// Used only when a visibility box is checked; while it is busy, further visibility checks
        /// are dropped.
        /// </summary>
        private BackgroundWorker refreshGUIBackgroundWorker = new BackgroundWorker();

        private IContainer components;

        private Label lblHeader;
        private TreeListView layersTreeListView;
        private OLVColumn visibilityTreeListViewColumn;
        private OLVColumn nameLayersTreeListViewColumn;
        private OLVColumn legendTreeListViewColumn;
        private OLVColumn labelsTreeListViewColumn;
        private static MapLayers singletonInstance;

        /// <summary>
        /// Created on first read and reused after that; the public constructor can still build
        /// separate instances.
        /// </summary>
        public static MapLayers SingletonInstance
        {
            get
            {
                if (MapLayers.singletonInstance == null)
                {
                    MapLayers.singletonInstance = new MapLayers();
                }
                return MapLayers.singletonInstance;
            }
        }

        public MapLayers()
        {
            InitializeComponent();
            refreshGUIBackgroundWorker.DoWork += refreshGUIBackgroundWorker_DoWork;
            refreshGUIBackgroundWorker.RunWorkerCompleted += refreshGUIBackgroundWorker_RunWorkerCompleted;
            // The tree's own check cascading is off because the putters below work out parent and
            // child propagation themselves.
            layersTreeListView.HierarchicalCheckboxes = false;
            layersTreeListView.HideSelection = false;
            // Only folders expand, which the ChildrenGetter's cast to MapLayerFolder relies on.
            layersTreeListView.CanExpandGetter = delegate (Object x)
            {
                return (x is MapLayerFolder);
            };
            layersTreeListView.ChildrenGetter = delegate (Object x)
            {
                return ((MapLayerFolder)x).Children;
            };
            TreeListView.TreeRenderer treeRenderer = layersTreeListView.TreeColumnRenderer;
            treeRenderer.LinePen = new Pen(Color.Firebrick, 0.5f);
            treeRenderer.LinePen.DashStyle = DashStyle.Dot;
            nameLayersTreeListViewColumn.AspectGetter = delegate (object x)
            {
                return ((MapLayerAbstract)x).Name;
            };
            visibilityTreeListViewColumn.AspectGetter = delegate (object x)
            {
                // The checked state is read live from VisibleLayersGuid, so once refreshGUI
                // changes that list, a repaint shows the new state.
                return Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.VisibleLayersGuid.Contains(((MapLayerAbstract)x).Guid);
            };
            visibilityTreeListViewColumn.AspectPutter = delegate (Object x, Object newValue)
            {
                // Example: checking leaf L in folder F under root folder R gives [L, F, R];
                // checking folder F with leaves A and B under R gives [F, A, B, R].
                var GUIDsToUpdate = new List<Guid> { ((MapLayerAbstract)x).Guid };
                getGUIDsToUpdateIfCurrentNodeIsParent(x, GUIDsToUpdate);
                getGUIDsToUpdateIfCurrentNodeIsChild(x, (Boolean)newValue, Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.VisibleLayersGuid, GUIDsToUpdate);

                // Unchecking runs on the UI thread with no loading form.
                if (!(bool)newValue)
                {
                    refreshGUI(x, (bool)newValue, GUIDsToUpdate, Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.VisibleLayersGuid);
                    return;
                }

                // If the worker is still running, the click changes nothing.
                if (!refreshGUIBackgroundWorker.IsBusy)
                {
                    layersTreeListView.Enabled = false;
                    // Packed in the fixed order that refreshGUIBackgroundWorker_DoWork unpacks by
                    // index. The last item is the live configuration list, so the worker edits it
                    // in place.
                    refreshGUIBackgroundWorker.RunWorkerAsync(new List<object>() { x, (bool)newValue, GUIDsToUpdate, Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.VisibleLayersGuid });

                    var loadingForm = new LoadingLayersForm(this, new Size(layersTreeListView.Size.Width - 3, layersTreeListView.Height - 3), layersTreeListView.PointToScreen(Point.Empty));
                    // ShowDialog blocks here until the loading form closes, so the tree is
                    // re-enabled only after that.
                    loadingForm.ShowDialog(layersTreeListView);

                    layersTreeListView.Enabled = true;
                }
            };
            legendTreeListViewColumn.AspectGetter = delegate (object x)
            {
                // Layers with LegendListShow false return null instead of a bool, so their legend
                // cell carries no checked state.
                if (!((MapLayerAbstract)x).LegendListShow)
                {
                    return null;
                }
                return Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.LayersWithLegendGuid.Contains(((MapLayerAbstract)x).Guid);
            };
            legendTreeListViewColumn.AspectPutter = delegate (Object x, Object newValue)
            {

                var GUIDsToUpdate = new List<Guid> { ((MapLayerAbstract)x).Guid };
                getGUIDsToUpdateIfCurrentNodeIsParent(x, GUIDsToUpdate);
                getGUIDsToUpdateIfCurrentNodeIsChild(x, (Boolean)newValue, Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.LayersWithLegendGuid, GUIDsToUpdate);
                // Legend changes always run synchronously, and refreshGUI unloads nothing for this
                // list.
                refreshGUI(x, (bool)newValue, GUIDsToUpdate, Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.LayersWithLegendGuid);
            };

            // FormatCell is raised only while cell format events are on.
            layersTreeListView.UseCellFormatEvents = true;

            layersTreeListView.FormatCell += delegate (object sender, FormatCellEventArgs args)
            {
                if (args.Model is MapLayerFolder)
                {
                    args.SubItem.BackColor = Color.FromArgb(224, 224, 224);
                }
            };

            // Only top-level layers are filtered by LayerListShow; folder children come through
            // ChildrenGetter unfiltered.
            MapLayerList layersList = new MapLayerList();
            foreach (MapLayerAbstract ml in Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.MapView.MapLayers)
            {

                if (ml.LayerListShow)
                {
                    layersList.Add(ml);
                }
            }
            layersTreeListView.Roots = layersList;
        }


        /// <summary>
        /// A leaf adds nothing here because its own GUID is already first in the list.
        /// </summary>
        private void getGUIDsToUpdateIfCurrentNodeIsParent(object currentNode, List<Guid> GUIDs)
        {
            if (currentNode is MapLayerFolder)
            {
                getAllChildrenGUIDs(((MapLayerFolder)currentNode).Children, GUIDs);
            }
        }


        /// <summary>
        /// Unchecking walks upward and stops at the first ancestor that still has a child in layers
        /// that is not being removed. Example: folder F holds visible A and B; unchecking A stops
        /// at F because B remains. Unchecking B later adds F and goes on to F's parent.
        /// </summary>
        private void getGUIDsToUpdateIfCurrentNodeIsChild(object currentNode, bool selecting, List<Guid> layers, List<Guid> GUIDs)
        {
            if (((MapLayerAbstract)currentNode).Parent != null)
            {
                if (selecting)
                {
                    for (var mlaParent = ((MapLayerAbstract)currentNode).Parent; mlaParent != null; mlaParent = mlaParent.Parent)
                    {
                        GUIDs.Add(mlaParent.Guid);
                    }
                }
                else
                {
                    for (var mlParent = ((MapLayerAbstract)currentNode).Parent; mlParent != null; mlParent = mlParent.Parent)
                    {
                        bool unselectParent = true;
                        for (int i = 0; i < mlParent.Children.Count; i++)
                        {
                            if (!GUIDs.Contains(mlParent.Children[i].Guid) && layers.Contains(mlParent.Children[i].Guid))
                            {
                                unselectParent = false;
                                break;
                            }
                        }

                        if (!unselectParent)
                        {
                            break;
                        }

                        GUIDs.Add(mlParent.Guid);
                    }
                }
            }

        }

        /// <summary>
        /// Depth-first: each folder adds its own GUID before its descendants', at any depth.
        /// </summary>
        private void getAllChildrenGUIDs(IEnumerable<MapLayerAbstract> children, List<Guid> GUIDs)
        {

            foreach (var child in children)
            {
                if (child is MapLayerFolder)
                {
                    GUIDs.Add(((MapLayerFolder)child).Guid);
                    getAllChildrenGUIDs(((MapLayerFolder)child).Children, GUIDs);
                }
                else
                {
                    GUIDs.Add(((Jallalin.ZalnoZa.DataView.MapEssentials.MapLayer)child).Guid);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread, so the Refresh call in refreshGUI goes through Invoke.
        /// </summary>
        private void refreshGUIBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var args = (List<object>)e.Argument;
            object currentNode = args[0];
            Boolean selecting = (Boolean)args[1];
            List<Guid> GUIDsToUpdate = (List<Guid>)args[2];
            List<Guid> layers = (List<Guid>)args[3];

            refreshGUI(currentNode, selecting, GUIDsToUpdate, layers);
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread. The null
        /// check covers the case with no subscribers.
        /// </summary>
        private void refreshGUIBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            if (LoadingLayerFinished != null)
            {
                LoadingLayerFinished();
            }
        }

        /// <summary>
        /// Acts only on a real change, checking a node not yet listed or unchecking a listed one;
        /// otherwise it only repaints. Adds skip GUIDs already present, so the list holds no
        /// duplicates.
        /// </summary>
        private void refreshGUI(object currentNode, bool selecting, List<Guid> GUIDsToUpdate, List<Guid> layers)
        {
            if (selecting && !layers.Contains(((MapLayerAbstract)currentNode).Guid))
            {

                foreach (var guid in GUIDsToUpdate)
                {
                    if (!layers.Contains(guid))
                    {
                        layers.Add(guid);
                    }
                }

                // Called after the list is updated so the map view sees the new set.
                ZalnoZa.Controls.TabElements.TabPanel.MainInstance.MapView.SetLayers();
            }
            else if (!selecting && layers.Contains(((MapLayerAbstract)currentNode).Guid))
            {

                foreach (var guid in GUIDsToUpdate)
                {
                    if (layers.Contains(guid))
                    {
                        layers.Remove(guid);
                    }
                }

                Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.MapView.SetLayers();
                // Ancestors are appended after SetLayers so the lookup below also covers them.
                // They were possibly already in the list, which only repeats a GUID in the lookup.
                for (MapLayerAbstract mla = ((MapLayerAbstract)currentNode).Parent; mla != null; mla = mla.Parent)
                {
                    GUIDsToUpdate.Add(mla.Guid);
                }

                // The legend column also reaches this branch, but only clearing a visibility box
                // unloads layers.
                if (layers == Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.ActiveTab.MapConfiguration.MapDisplay.VisibleLayersGuid)
                foreach (Jallalin.ZalnoZa.DataView.MapEssentials.MapLayer ml in Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.MapView.GetMapLayersWithGuids(GUIDsToUpdate, Jallalin.ZalnoZa.Controls.TabElements.TabPanel.MainInstance.MapView.MapLayers))
                {
                    ml.UnloadLayer();
                }
            }

            // On the worker thread Refresh has to be marshalled; Invoke waits until the UI thread
            // has repainted.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { Refresh(); }));
            }
            else
            {
                Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Column order is Name, Visibility, Legend, Labels; the Labels column gets no getter or
        /// putter in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHeader = new System.Windows.Forms.Label();
            this.layersTreeListView = new BrightIdeasSoftware.TreeListView();
            this.nameLayersTreeListViewColumn = new BrightIdeasSoftware.OLVColumn();
            this.visibilityTreeListViewColumn = new BrightIdeasSoftware.OLVColumn();
            this.legendTreeListViewColumn = new BrightIdeasSoftware.OLVColumn();
            this.labelsTreeListViewColumn = new BrightIdeasSoftware.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.layersTreeListView)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(13, 10);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(56, 20);
            this.lblHeader.TabIndex = 29;
            this.lblHeader.Text = "Layers";
            // 
            // layersTreeListView
            // 
            this.layersTreeListView.AllColumns.Add(this.nameLayersTreeListViewColumn);
            this.layersTreeListView.AllColumns.Add(this.visibilityTreeListViewColumn);
            this.layersTreeListView.AllColumns.Add(this.legendTreeListViewColumn);
            this.layersTreeListView.AllColumns.Add(this.labelsTreeListViewColumn);
            this.layersTreeListView.AlternateRowBackColor = System.Drawing.Color.Silver;
            this.layersTreeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameLayersTreeListViewColumn,
            this.visibilityTreeListViewColumn,
            this.legendTreeListViewColumn,
            this.labelsTreeListViewColumn});
            this.layersTreeListView.Location = new System.Drawing.Point(3, 33);
            this.layersTreeListView.Name = "layersTreeListView";
            this.layersTreeListView.OwnerDraw = true;
            this.layersTreeListView.ShowGroups = false;
            this.layersTreeListView.Size = new System.Drawing.Size(423, 284);
            this.layersTreeListView.TabIndex = 30;
            this.layersTreeListView.UseCompatibleStateImageBehavior = false;
            this.layersTreeListView.View = System.Windows.Forms.View.Details;
            this.layersTreeListView.VirtualMode = true;
            // 
            // nameLayersTreeListViewColumn
            // 
            this.nameLayersTreeListViewColumn.CellPadding = null;
            this.nameLayersTreeListViewColumn.Text = "Name";
            this.nameLayersTreeListViewColumn.Width = 225;
            // 
            // visibilityTreeListViewColumn
            // 
            this.visibilityTreeListViewColumn.CellPadding = null;
            this.visibilityTreeListViewColumn.CellVerticalAlignment = System.Drawing.StringAlignment.Center;
            this.visibilityTreeListViewColumn.CheckBoxes = true;
            this.visibilityTreeListViewColumn.Groupable = false;
            this.visibilityTreeListViewColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.visibilityTreeListViewColumn.Tag = "";
            this.visibilityTreeListViewColumn.Text = "Visibility";
            this.visibilityTreeListViewColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.visibilityTreeListViewColumn.Width = 54;
            // 
            // legendTreeListViewColumn
            // 
            this.legendTreeListViewColumn.CellPadding = null;
            this.legendTreeListViewColumn.CheckBoxes = true;
            this.legendTreeListViewColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.legendTreeListViewColumn.Text = "Legend";
            this.legendTreeListViewColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelsTreeListViewColumn
            // 
            this.labelsTreeListViewColumn.CellPadding = null;
            this.labelsTreeListViewColumn.CheckBoxes = true;
            this.labelsTreeListViewColumn.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.labelsTreeListViewColumn.Text = "Labels";
            this.labelsTreeListViewColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MapLayers
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.layersTreeListView);
            this.Controls.Add(this.lblHeader);
            this.Name = "MapLayers";
            this.Size = new System.Drawing.Size(429, 320);
            ((System.ComponentModel.ISupportInitialize)(this.layersTreeListView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
