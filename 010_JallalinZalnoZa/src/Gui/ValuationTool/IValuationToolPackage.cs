/*
 * Lets the package manager ask whether a package's response has arrived.
 */
namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    interface IValuationToolPackage
    {
        bool Recieved { get; }
    }
}
