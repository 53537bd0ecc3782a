/*
 * Public tri-state in which NoSubItems, not Collapsed, is the zero default.
 */
namespace Jallalin.ZalnoZa.Datastructure
{
    public enum ExpandedType
    {
        NoSubItems,
        Collapsed,
        Expanded
    }
}
