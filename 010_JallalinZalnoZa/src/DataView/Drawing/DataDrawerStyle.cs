/*
 * Five drawing styles; GuiBuffers is zero and therefore the default value.
 */
namespace Jallalin.ZalnoZa.DataView.Drawing
{
    enum DataDrawerStyle
    {
        GuiBuffers,
        EMF,
        Png,
        Bitmap,
        Metafile_IGNORE_ILLUSTRATOR
    }
}
