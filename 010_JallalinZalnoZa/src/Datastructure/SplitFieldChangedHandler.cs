/*
 * Internal callback signature taking a SplitItem source and SplitFieldChangedArgs.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    internal delegate void SplitFieldChangedHandler(SplitItem source, SplitFieldChangedArgs args);
}
