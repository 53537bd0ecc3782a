/*
 * Callback signature taking one DataDrawerChangedPackage and returning nothing.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    delegate void DataDrawerChangedHandler(DataDrawerChangedPackage package);
}
