/*
 * Drawer error kinds; None is zero, so an unset value means no error.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    enum DataDrawerErrorEnum
    {
        None,
        Validation,
        Error,
        Canceled
    }
}
