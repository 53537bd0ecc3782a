/*
 * Callback signature taking one DataDrawerError and returning nothing.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    delegate void DataDrawerFailedHandler(DataDrawerError error);
}
