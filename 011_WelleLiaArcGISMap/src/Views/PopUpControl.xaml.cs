/*
 * Builds the pop-up control's XAML content; its data context comes from the hosting map control.
 */
using WelleLia.ArcGISMap.ViewModels;
using System.Windows.Controls;

namespace WelleLia.ArcGISMap.Views
{
    /// <summary>
    /// Interaction logic for PopUpControl.xaml
    /// </summary>
    public partial class PopUpControl : UserControl
    {
        public PopUpControl()
        {
            InitializeComponent();
        }
    }
}
