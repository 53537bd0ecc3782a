/*
 * Hydrocarbon types coded 0 to 4; the default value 0 is unknown.
 */
namespace DalbeRa
{
    public enum HCT 
    {
        unknown=0,
        Oil = 1,
        Gas  = 2,
        Condensate = 3,
        NGL = 4
    }
}
