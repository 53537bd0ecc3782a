/*
 * Fixed-number answers a message form returns, from Cancel at zero to No at three.
 */
namespace Jallalin.ZalnoZa.Gui
{
    public enum MessageFormResult
    {
        Cancel = 0,
        Ok = 1,
        Yes = 2,
        No = 3,
    }
}
