using System.Windows.Forms;

namespace Jallalin.ZalnoZa.DataView
{
    /// <summary>A view that can copy itself to the clipboard at a chosen size (Copy special).</summary>
    internal interface ICopySpeciable : IResizableView
    {
        Control Parent { get; }
        int Width { get; set; }
        int Height { get; set; }
        void CopySpecial(int width, int height, bool whiteBackground);
    }
}
