namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
/// Specifies the axis groups used by a chart group. They are listed here in the order in which they'll appear from the outermost to innermost. 
/// </summary>
    [System.Runtime.InteropServices.Guid("DD79733B-5E46-49C9-8400-6BCF316EC79E")]
    [System.Runtime.InteropServices.TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.XlAxisType")]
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
