using System;
using System.Drawing;
using System.IO;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;

namespace Jallalin.ZalnoZa.DataView.Drawing
{
    /// <summary>
    /// Draws the map view of the main window into a PNG file (the map itself is drawn by the map
    /// control; this only hands its export on as a drawer result).
    /// </summary>
    internal class MapDrawer : DataDrawer
    {
        public MapDrawer(TabBase tab)
        {
            SetActiveTab(tab);
        }

        public override void SetActiveTab(TabBase tab)
        {
            base.SetActiveTab(tab);
            FireChanged(new MapDrawerChangedPackage(this));
        }

        public override void Draw(Size size, DataDrawerStyle style, bool refreshBeforeDraw, ExportSettings exportSettings)
        {
            ArcGisMapView mapView = TabPanel.MainInstance == null ? null : TabPanel.MainInstance.MapView;
            if (mapView == null)
            {
                FireFailed(DataDrawerErrorEnum.Error);
                return;
            }
            Status = DataDrawerStatus.Drawing;
            string folder = Path.Combine(Path.GetTempPath(), "cb_map_" + Guid.NewGuid().ToString("N"));
            string path = Path.Combine(folder, WelleLia.ArcGISMap.ViewModels.MapViewModel.EXPORT_FILE);
            mapView.ExportMapAsync(folder, size, true, true).ContinueWith(task =>
            {
                Status = DataDrawerStatus.Idle;
                if (task.IsFaulted || !File.Exists(path))
                    FireFailed(DataDrawerErrorEnum.Error);
                else
                    FireFinished(new MapDrawerResultPng(path, true), exportSettings);
            });
        }
    }
}
