/*
 * Three water depth levels coded 0 to 2; the default is Shallow.
 */
namespace DalbeRa
{
    public enum Waterlevel
    {
        Shallow = 0, //-0
        Deep = 1, //-500
        Ultradeep = 2

    }
}
