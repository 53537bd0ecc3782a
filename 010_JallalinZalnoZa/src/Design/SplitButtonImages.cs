/*
 * Groups the left, middle and right StateImages of a split button, all loaded from one base path.
 * Setting ActiveImage through this class keeps the three parts in step.
 */
namespace Jallalin.ZalnoZa.Design
{
    internal class SplitButtonImages
    {
        private StateImages left;
        private StateImages middle;
        private StateImages right;

        // Constructors
        internal SplitButtonImages(string path)
        {
            // Each part appends its suffix before StateImages appends its own. For example, base
            // path p reads pLeft.png, pLeftD.png, pLeftO.png, pLeftF.png and pLeftX.png.
            left = new StateImages(path + "Left");
            middle = new StateImages(path + "Middle");
            right = new StateImages(path + "Right");
        }

        // Properties
        public EnumImage ActiveImage
        {
            // Reads only the left part. If a caller changes Middle or Right directly, this getter
            // does not reflect it.
            get { return left.ActiveImage; }
            set
            {
                left.ActiveImage = value;
                middle.ActiveImage = value;
                right.ActiveImage = value;
            }
        }

        internal StateImages Left
        {
            get { return left; }
        }

        internal StateImages Middle
        {
            get { return middle; }
        }

        internal StateImages Right
        {
            get { return right; }
        }
    }
}
