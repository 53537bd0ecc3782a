/*
 * Apart from Associated (1), the codes match GasUse: Injected and Injection are both 5.
 */
namespace DalbeRa
{
    public enum HCDT
    {
        NonAssociated=0,
        Associated = 1,
         LNG =4,
        Injected = 5,
         Fuel =8,
        Flared = 10
    }
}
