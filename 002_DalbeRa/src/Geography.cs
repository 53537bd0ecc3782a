/*
 * Geographic levels whose codes rise from Continent (1) down to Well (8); Unknown is 0.
 */
namespace DalbeRa
{
    public enum Geography
    {
        Unknown = 0,
        Continent = 1,
        Region  =  2,
        Country  =  3,
        Province = 4,
        Area=5,
        Location=6,
        Asset=7,
        Well=8
    }
}
