/*
 * Three party types coded 1 to 3; 0 has no named member.
 */
namespace DalbeRa
{
    public enum PType
    {
        Company = 1,
        Government = 2,
        ToGovernment = 3

    }
}
