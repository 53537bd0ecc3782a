/*
 * Name and byte width of one attribute table field.
 */
namespace WelleLia.QuariVio.ShapeFile
{
    class DbColumn
    {
        public string Name { get; set; }
        public int Length { get; set; }
    }
}
