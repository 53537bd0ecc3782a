/*
 * Three tax table kinds coded 1 to 3; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum taxArrayType
    {
       lookup = 1,
       slide = 2,
       interpolation = 3
    }
}
