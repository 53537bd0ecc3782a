/*
 * Lists the four kinds of quick info: field, folder, filter and item.
 */
namespace Jallalin.ZalnoZa.Gui.Help
{
    internal enum QuickInfoType {Field, Folder, Filter, Item}
}
