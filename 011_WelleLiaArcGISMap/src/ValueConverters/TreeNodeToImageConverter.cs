/*
 * Picks the tree icon for a TreeNodeViewModel in a WPF binding. Leaf nodes get the leaf image,
 * expanded nodes get the open-folder image and all others get the closed folder. The open-folder
 * and leaf images live in a static dictionary filled by the static constructor, and the closed
 * folder is a separate static field. Each image is loaded once and shared by every binding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WelleLia.ArcGISMap.ViewModels;

namespace WelleLia.ArcGISMap.ValueConverters
{
    [ValueConversion(typeof (TreeNodeViewModel), typeof (ImageSource))]
    public class TreeNodeToImageConverter : IValueConverter
    {
        private const string EXTENSION = ".png";
        private const string FOLDER = "folder";
        private const string FOLDER_OPEN = "folderOpen";
        private const string LEAF = "leaf";
        /// <summary>
        /// Formatted with a name and EXTENSION, e.g. LEAF becomes the relative URI
        /// ../Images/leaf.png.
        /// </summary>
        private const string IMAGE_ROOT = "../Images/{0}";

        private static readonly IDictionary<string, ImageSource> ImageMap = new Dictionary<string, ImageSource>();
        private static readonly ImageSource FolderSource = new BitmapImage(new Uri(string.Format(IMAGE_ROOT, FOLDER + EXTENSION),
            UriKind.Relative));

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var node = value as TreeNodeViewModel;
            if (node == null)
            {
                // DoNothing leaves the target's current image in place instead of clearing it.
                return Binding.DoNothing;
            }

            if (node.IsLeaf)
            {
                return ImageMap[LEAF];
            }

            return node.IsExpanded ? ImageMap[FOLDER_OPEN] : FolderSource;
        }

        static TreeNodeToImageConverter()
        {
            ImageMap[FOLDER_OPEN] = new BitmapImage(new Uri(string.Format(IMAGE_ROOT, FOLDER_OPEN + EXTENSION),
                UriKind.Relative));
            ImageMap[LEAF] = new BitmapImage(new Uri(string.Format(IMAGE_ROOT, LEAF + EXTENSION), UriKind.Relative));
        }

        /// <summary>
        /// The conversion is one-way only: a two-way binding that writes back throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
