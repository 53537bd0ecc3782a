// PowerPoint stand-in (Microsoft.Office.Interop.PowerPoint): the project's own interop fragment, moved here from 010 so it is built once.
namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
/// The main PowerPoint user interface component, representing the complete PowerPoint window.
/// </summary>
    [System.Reflection.DefaultMember("Name")]
    [System.Runtime.InteropServices.ComImport()]
    [System.Runtime.InteropServices.Guid("91493442-5A91-11CF-8700-00AA0060263B")]
    public interface _Application
    {
        /// <summary>
        /// Returns a Presentations collection that represents the list of open presentations (that is, presentations in memory, not simply those that appear in the user interface).
        /// Read-only.
        /// </summary>
        ///<returns>Presentations</returns>
        [System.Runtime.InteropServices.DispId(2001)]
        Presentations Presentations { get; }

        /// <summary>
        /// Returns a Windows collection that represents all document windows in the PowerPoint main window.
        /// Read-only.
        /// </summary>
        ///<returns>DocumentWindows</returns>
        [System.Runtime.InteropServices.DispId(2002)]
        DocumentWindows Windows { get; }

        /// <summary>
        /// Returns the name of the object (read-only).
        /// </summary>
        ///<returns>String</returns>
        [System.Runtime.InteropServices.DispId(0)]
        string Name { get; }

        /// <summary>
        /// Determines whether the object is visible.
        /// </summary>
        ///<returns>MsoTriState</returns>
        [System.Runtime.InteropServices.DispId(2030)]
        Microsoft.Office.Core.MsoTriState Visible { set; get; }

    }
}
