/*
 * Fixes both type arguments of the generic DataTable to uint, giving a shorter name to use.
 */
namespace WelleLia.CubeBrowser.Data
{
    public class DataTable : DataTable<uint, uint>
    {
    }
}
