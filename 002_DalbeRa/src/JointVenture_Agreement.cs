/*
 * Joint venture roles coded 1 to 4; 0 has no named member.
 */
namespace DalbeRa
{
    public enum JointVenture_Agreement
    {
        unknown = 1,
        No = 2,
        Payer = 3,
        Receiver = 4
    }
}
