/*
 * Area units that Utils.ConvertArea keys one conversion factor to.
 */
namespace DalbeRa
{
    public enum AreaUnit
    {
        Acres,
        square_Km,
        square_Metter,
        square_Inch,
        square_Foot,
        square_Mile,
        Hectare,
        square_Yard
    }
}
