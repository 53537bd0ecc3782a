/*
 * Internal callback signature taking the SplitItem source and its target FilterStatus.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    internal delegate void FilterStatusChangeHandler(SplitItem source, FilterStatus toStatus);
}
