/*
 * Holds the background pieces for list items, split into left, center and right parts, with one
 * set for plain items and one for group items. Each piece is a StateImages built from a path
 * prefix under Graphics/FieldListViewItem. The private constructor and LoadImages together give a
 * single cached instance: the first call builds it and every later call returns it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Design.ImageLibraries
{
    internal class ItemImages
    {
        #region Fields

        /// <summary>
        /// Plain item backgrounds, drawn as left, center and right parts.
        /// </summary>
        private StateImages backgroundCenter;
        private StateImages backgroundLeft;
        private StateImages backgroundRight;

        /// <summary>
        /// Group item backgrounds, with the same three-part layout and prefixes starting with
        /// group.
        /// </summary>
        private StateImages groupBackgroundCenter;
        private StateImages groupBackgroundLeft;
        private StateImages groupBackgroundRight;

        /// <summary>
        /// Null until the first LoadImages call.
        /// </summary>
        private static ItemImages instance;

        #endregion

        internal StateImages BackgroundCenter
        {
            get { return backgroundCenter; }
        }

        internal StateImages BackgroundLeft
        {
            get { return backgroundLeft; }
        }

        internal StateImages BackgroundRight
        {
            get { return backgroundRight; }
        }

        internal StateImages GroupBackgroundCenter
        {
            get { return groupBackgroundCenter; }
        }

        internal StateImages GroupBackgroundLeft
        {
            get { return groupBackgroundLeft; }
        }

        internal StateImages GroupBackgroundRight
        {
            get { return groupBackgroundRight; }
        }

        /// <summary>
        /// Private, so LoadImages is the only way to get an instance.
        /// </summary>
        private ItemImages()
        {
            backgroundCenter = new StateImages("Graphics/FieldListViewItem/center");
            backgroundLeft = new StateImages("Graphics/FieldListViewItem/left");
            backgroundRight = new StateImages("Graphics/FieldListViewItem/right");

            groupBackgroundCenter = new StateImages("Graphics/FieldListViewItem/groupCenter");
            groupBackgroundLeft = new StateImages("Graphics/FieldListViewItem/groupLeft");
            groupBackgroundRight = new StateImages("Graphics/FieldListViewItem/groupRight");
        }

        internal static ItemImages LoadImages()
        {
            if (instance == null)
            {
                instance = new ItemImages();
            }

            return instance;
        }
    }
}
