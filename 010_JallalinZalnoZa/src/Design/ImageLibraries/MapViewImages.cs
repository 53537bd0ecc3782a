/*
 * Loads the map view's close icons, plain and hovered, and its resize icon into public fields.
 * LoadImages builds a new instance, and so reloads the files, on every call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    public class MapViewImages
    {
        public Image ImageToCloseDefault;
        public Image ImageToCloseWhenHovered;
        public Image ResizeIcon;

        public MapViewImages()
        {
            ResizeIcon = GeneralImages.LoadImage("Graphics/MapView/resize.png");
            ImageToCloseDefault = GeneralImages.LoadImage("Graphics/MapView/cross.png");
            // The file name contains a space, which LoadImage passes through unchanged in the
            // combined path.
            ImageToCloseWhenHovered = GeneralImages.LoadImage("Graphics/MapView/cross hovered.png");
        }

        public static MapViewImages LoadImages()
        {
            return new MapViewImages();
        }
    }
}
