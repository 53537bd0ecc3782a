/*
 * Eight development stages whose codes 1 to 8 rise in list order; 0 is unnamed.
 */
namespace DalbeRa
{
    public enum devStage
    {
        awarded = 1,
        discovered= 2,
        appraisal = 3,
        commercial = 4,
        approved = 5,
        Started = 6,
        Plateau = 7,
        Decline = 8
    }
}
