/*
 * Two export formats; Bitmap is set to 1, so Vector is 2.
 */
namespace Jallalin.ZalnoZa.Gui 
{
    public enum ExportFormat
    {
        Bitmap = 1,
        Vector,
    }
}
