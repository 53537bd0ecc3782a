// PowerPoint stand-in (Microsoft.Office.Interop.PowerPoint): the project's own interop fragment, moved here from 010 so it is built once.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
/// Specifies the axis groups used by a chart group. They are listed here in the order in which they'll appear from the outermost to innermost. 
/// </summary>
    [System.Runtime.InteropServices.Guid("DD79733B-5E46-49C9-8400-6BCF316EC79E")]
    public enum XlAxisType
    {
        ///<summary>Category axis.</summary>
        xlCategory = 1,
        ///<summary>Series axis applicable to 3-D charts.</summary>
        xlSeriesAxis = 3,
        ///<summary>Value axis.</summary>
        xlValue = 2,
    }
}
