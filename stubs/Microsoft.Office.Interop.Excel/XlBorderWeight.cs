// Excel stand-in (Microsoft.Office.Interop.Excel): the project's own interop fragment, moved here from 010 so it is built once.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
/// Specifies the border weight.
/// </summary>
    [System.Runtime.InteropServices.Guid("3918E32A-FD7F-461C-B2E0-F5605207C30B")]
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
