/*
 * The three stages of a drawing interaction: start, continue and finish.
 */
namespace WelleLia.ArcGISMap.Enums
{
    public enum EDrawingState
    {
        Start,
        Continue,
        Finish
    }
}
