using System.Collections.Generic;
using System.Drawing;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.DataView.Drawing
{
    /// <summary>
    /// Draws the data of one tab (and its sub tabs) into a result: on-screen buffers, a bitmap,
    /// or a PNG/EMF file for exports. The outcome is handed on through DataDrawerFinished or
    /// DataDrawerFailed; DataDrawerChanged tells that the drawing is out of date.
    /// </summary>
    internal abstract class DataDrawer
    {
        public event DataDrawerFinishedHandler DataDrawerFinished;
        public event DataDrawerFailedHandler DataDrawerFailed;
        public event DataDrawerChangedHandler DataDrawerChanged;

        protected TabBase tab;

        public DataDrawerStatus Status { get; protected set; }

        public TabBase Tab { get { return tab; } }

        /// <summary>The master tab of the active tab.</summary>
        protected Tab MasterTab
        {
            get { return tab is TabSlave ? ((TabSlave)tab).Parent : tab as Tab; }
        }

        /// <summary>The data managers of the master tab and all its sub tabs.</summary>
        protected IEnumerable<DataManager> Managers
        {
            get
            {
                Tab master = MasterTab;
                if (master == null)
                {
                    if (tab != null && tab.Manager != null)
                        yield return tab.Manager;
                    yield break;
                }
                yield return master.Manager;
                foreach (TabSlave slave in master.SlaveTabs)
                    yield return slave.Manager;
            }
        }

        /// <summary>True when no data manager of the tab is loading.</summary>
        public bool DataManagersIdle
        {
            get
            {
                foreach (DataManager manager in Managers)
                {
                    if (manager != null && manager.Status == DataManagerStatus.Loading)
                        return false;
                }
                return true;
            }
        }

        public virtual void SetActiveTab(TabBase tab)
        {
            this.tab = tab;
        }

        public abstract void Draw(Size size, DataDrawerStyle style, bool refreshBeforeDraw, ExportSettings exportSettings);

        /// <summary>As the four-argument Draw: the style alone says bitmap or metafile (the multiple-chart
        /// export passes vector as true with either style).</summary>
        public void Draw(Size size, DataDrawerStyle style, bool refreshBeforeDraw, bool vector, ExportSettings exportSettings)
        {
            Draw(size, style, refreshBeforeDraw, exportSettings);
        }

        protected void FireFinished(DataDrawerResult result, ExportSettings exportSettings)
        {
            if (DataDrawerFinished != null)
                DataDrawerFinished(result, exportSettings, tab);
        }

        protected void FireFailed(DataDrawerErrorEnum error)
        {
            if (DataDrawerFailed != null)
                DataDrawerFailed(new DataDrawerError(error));
        }

        protected void FireChanged(DataDrawerChangedPackage package)
        {
            if (DataDrawerChanged != null)
                DataDrawerChanged(package);
        }
    }
}
