/*
 * Five reserve classes coded 1 to 5; 0 has no named member.
 */
namespace DalbeRa
{
    public enum ReserveType
    {
        Proven = 1,
        Probable = 2,
        RiskedPossible = 3,
        ProspectiveAwarded = 4,
        ProspectiveUnawarded = 5
    }
}
