/*
 * Life stages coded 0 to 8, rising down the list; the default is unknown.
 */
namespace DalbeRa
{
    public enum lifecycleState
    {
        unknown  = 0,
        Development = 1, 
        Pilot = 2, 
        BuildUp = 3, 
        Plateau = 4,
        DeclineEarly = 5,
        Decline = 6,
        DeclineLate = 7,
        Abandonment = 8
    }
}
