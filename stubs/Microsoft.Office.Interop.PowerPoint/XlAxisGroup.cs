// PowerPoint stand-in (Microsoft.Office.Interop.PowerPoint): the project's own interop fragment, moved here from 010 so it is built once.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
/// Used to distinguish which axis group corresponds to a series group in a chart.
/// </summary>
    [System.Runtime.InteropServices.Guid("9F3A2942-5BA4-4578-B6E3-4819C4CAD7B0")]
    public enum XlAxisGroup
    {
        /// <summary>
        /// Primary axis group.
        /// </summary>
        ///<remarks>(((caption:="Primary")lcid:=1033))</remarks>
        xlPrimary = 1,
        /// <summary>
        /// Secondary axis group.
        /// </summary>
        ///<remarks>(((caption:="Secondary")lcid:=1033))</remarks>
        xlSecondary = 2,
    }
}
