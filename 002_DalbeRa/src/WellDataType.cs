/*
 * Two well data kinds coded 1 and 2; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum WellDataType
    {
        NrWells = 1,
        Well_ip = 2

    }
}
