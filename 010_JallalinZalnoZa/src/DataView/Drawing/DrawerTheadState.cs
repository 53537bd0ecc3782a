/*
 * Four drawer thread states, Idle being zero and therefore the default.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    enum DrawerTheadState
    {
        Idle,
        Refreshing,
        Drawing,
        Closing
    }
}
