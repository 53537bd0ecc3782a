// PowerPoint stand-in (Microsoft.Office.Interop.PowerPoint): the project's own interop fragment, moved here from 010 so it is built once.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
/// Specifies the location where one axis crosses another.
/// </summary>
    [System.Runtime.InteropServices.Guid("B95C5967-64BB-4D6F-9EE8-9916B8637A41")]
    public enum XlAxisCrosses
    {

        ///<summary>Decided automatically</summary>
        xlAxisCrossesAutomatic = -4105,
        ///<summary>Crossed at specified Point</summary>
        xlAxisCrossesCustom = -4114,
        ///<summary>Crossed at maximum Point</summary>
        xlAxisCrossesMaximum = 2,
        ///<summary>Crossed at minimum Point</summary>
        xlAxisCrossesMinimum = 4,
    }
}
