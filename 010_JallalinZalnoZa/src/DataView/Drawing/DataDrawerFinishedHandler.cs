/*
 * Callback signature taking a DataDrawerResult with a Gui.ExportSettings and a TabBase.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    delegate void DataDrawerFinishedHandler(DataDrawerResult result, Gui.ExportSettings exportSettings, Gui.TabElements.TabBase tab);
}
