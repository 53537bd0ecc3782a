/*
 * Validation states of a where-clause query: empty, valid or invalid.
 */
namespace WelleLia.ArcGISMap.UI.Dialogs.FilterByAttribute
{
    public enum WhereQueryStatus
    {
        Empty,
        Valid,
        Invalid
    }
}
