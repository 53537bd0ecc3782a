/*
 * Panels of the table general options; Calculation is the only one.
 */
namespace Jallalin.ZalnoZa.Gui.Preferences.Table
{
    public enum GeneralOptionsAvailablePanels
    {
        Calculation,
    }
}
