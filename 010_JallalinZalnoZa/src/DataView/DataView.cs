using System;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>Raised by a data view when its drawing state changes.</summary>
    internal delegate void DataViewStateChangedHandler(DataView source, DataViewStates state);

    /// <summary>
    /// Base of the chart, table and map views shown in the main window's view area. A view is
    /// Active while it is the one shown; it reports its drawing State to the status bar. Its
    /// SizeMode is Dock while it fills the view area, Fixed while an export sizes it.
    /// </summary>
    internal class DataView : UserControl, IResizableView
    {
        internal enum SizeModes
        {
            Dock,
            Fixed
        }

        private DataViewStates state = DataViewStates.Idle;
        private bool active;

        public event DataViewStateChangedHandler DataViewStateChanged;

        /// <summary>Raised with the file of an image made for an export.</summary>
        public event ExportImageDoneDelegate ExportImageDone;

        public DataView()
        {
            DoubleBuffered = true;
        }

        public DataViewStates State
        {
            get { return state; }
            protected set
            {
                if (state == value)
                    return;
                state = value;
                if (DataViewStateChanged != null)
                    DataViewStateChanged(this, state);
            }
        }

        public virtual bool Active
        {
            get { return active; }
            set
            {
                active = value;
                Visible = value;
            }
        }

        public SizeModes SizeMode { get; protected set; }

        /// <summary>The PowerPoint presentation an export goes to (kept while the export dialog is open).</summary>
        public object SelectedPPT { get; set; }

        /// <summary>Full makes the view fill the view area again; Fixed leaves its size to the caller (export preview).</summary>
        DataViewSizeMode IResizableView.SizeMode
        {
            set
            {
                SizeMode = value == DataViewSizeMode.Fixed ? SizeModes.Fixed : SizeModes.Dock;
                if (SizeMode == SizeModes.Dock && Gui.TabElements.TabPanel.MainInstance != null)
                    Gui.TabElements.TabPanel.MainInstance.setViewAreaBounds(this);
            }
        }

        /// <summary>The view shown or the active tab changed.</summary>
        public virtual void ActiveViewChanged()
        {
        }

        /// <summary>Shows the view as it will be exported with these settings.</summary>
        public virtual void DrawExportPreview(ExportSettings exportSettings)
        {
            Invalidate();
        }

        protected void OnExportImageDone(string path, ExportSettings exportSettings, Gui.TabElements.TabBase tab)
        {
            if (ExportImageDone != null)
                ExportImageDone(path, exportSettings, tab);
        }
    }

    /// <summary>A view an export or copy dialog can switch between filling the view area and a fixed size.</summary>
    internal interface IResizableView
    {
        DataViewSizeMode SizeMode { set; }
    }
}
