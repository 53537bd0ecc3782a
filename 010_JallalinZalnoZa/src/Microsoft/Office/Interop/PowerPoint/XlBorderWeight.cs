namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
/// Specifies the border weight.
/// </summary>
    [System.Runtime.InteropServices.Guid("3918E32A-FD7F-461C-B2E0-F5605207C30B")]
    [System.Runtime.InteropServices.TypeIdentifier("91493440-5a91-11cf-8700-00aa0060263b", "Microsoft.Office.Interop.PowerPoint.XlBorderWeight")]
    public enum XlBorderWeight
    {

        ///<summary>Hairline border.</summary>
        xlHairline = 1,
        ///<summary>Medium border.</summary>
        xlMedium = -4138,
        ///<summary>Thick border.</summary>
        xlThick = 4,
        ///<summary>Thin border.</summary>
        xlThin = 2,
    }
}
