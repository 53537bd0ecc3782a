/*
 * Drives a map popup that lists one or more feature entries and highlights the current entry on
 * its layer. A PopUpContentLoadedMessage from the default Messenger is routed through
 * PopupContentLoadedCommand into CreatePopup, which rebuilds PopUpContentItems, selects the first
 * entry and shows the popup. Back and forward navigation move SelectedIndex, swap ContentViewModel
 * and move the map selection to match. Closing hides the popup and clears the selection on every
 * listed layer. Maximize and minimize switch between two fixed sizes and keep their two flags
 * opposite.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Commands;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;

namespace WelleLia.ArcGISMap.ViewModels
{
    public class PopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Fixed sizes for the minimized state (250 wide by 170 high) and the maximized state (400
        /// wide by 250 high).
        /// </summary>
        private const int MIN_HEIGHT = 170;
        private const int MIN_WIDTH = 250;
        private const int MAX_HEIGHT = 250;
        private const int MAX_WIDTH = 400;
        private int _popupWidth;
        private int _popupHeight;
        private bool _isVisible;
        private MapDataPoint _selecteMapDataPoint;
        private int _selectedIndex;
        private bool _isMaximized;
        private bool _isMinimized;
        /// <summary>
        /// The entry shown in the popup body, taken from PopUpContentItems at SelectedIndex. An
        /// empty message leaves the previous value in place.
        /// </summary>
        private PopUpContentItemViewModel _contentViewModel;
        private string _itemCounterString;
        private bool _canShowItemCounter;
        private ICommand _popupContentLoadedCommand;
        private ICommand _closeCommand;
        private ICommand _backCommand;
        private ICommand _forwardCommand;
        private ICommand _maximizeCommand;
        private ICommand _minimizeCommand;
        private ObservableCollection<PopUpContentItemViewModel> _popupContentItems = new ObservableCollection<PopUpContentItemViewModel>();

        public int PopupWidth
        {
            get { return _popupWidth; }
            set
            {
                _popupWidth = value;
                RaisePropertyChanged("PopupWidth");
            }
        }

        public int PopupHeight
        {
            get { return _popupHeight; }
            set
            {
                _popupHeight = value;
                RaisePropertyChanged("PopupHeight");
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        public MapDataPoint SelectedMapDataPoint
        {
            get { return _selecteMapDataPoint; }
            set
            {
                _selecteMapDataPoint = value;
                RaisePropertyChanged("SelectedMapDataPoint");
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                RaisePropertyChanged("SelectedIndex");
                // CanMoveForward and CanMoveBack are computed from the index, so they are
                // re-announced here. This is the only place they are raised, so a change in the
                // collection's count on its own does not refresh them.
                RaisePropertyChanged("CanMoveForward");
                RaisePropertyChanged("CanMoveBack");
            }
        }

        public bool IsMaximized
        {
            get { return _isMaximized; }
            set
            {
                _isMaximized = value;
                RaisePropertyChanged("IsMaximized");
            }
        }

        public bool IsMinimized
        {
            get { return _isMinimized; }
            set
            {
                _isMinimized = value;
                RaisePropertyChanged("IsMinimized");
            }
        }

        public ObservableCollection<PopUpContentItemViewModel> PopUpContentItems
        {
            get { return _popupContentItems; }
            set
            {
                _popupContentItems = value;
                RaisePropertyChanged("PopUpContentItems");
            }
        }

        public PopUpContentItemViewModel ContentViewModel
        {
            get { return _contentViewModel; }
            set
            {
                _contentViewModel = value;
                RaisePropertyChanged("ContentViewModel");
            }
        }

        public string ItemCounterString
        {
            get { return _itemCounterString; }
            set
            {
                _itemCounterString = value;
                RaisePropertyChanged("ItemCounterString");
            }
        }

        public bool CanShowItemCounter
        {
            get { return _canShowItemCounter; }
            set
            {
                _canShowItemCounter = value;
                RaisePropertyChanged("CanShowItemCounter");
            }
        }

        /// <summary>
        /// With 3 items, index 0 gives 0 &lt; 2, which is true, and index 2 gives 2 &lt; 2, which
        /// is false. An empty collection gives 0 &lt; -1, which is false.
        /// </summary>
        public bool CanMoveForward
        {
            get { return SelectedIndex < PopUpContentItems.Count - 1; }
        }

        /// <summary>
        /// False at index 0, so with a single entry both this flag and CanMoveForward are false.
        /// </summary>
        public bool CanMoveBack
        {
            get { return SelectedIndex > 0; }
        }

        /// <summary>
        /// Each command is built on first read and cached in its field. Every canExecute lambda
        /// returns true, so none of these commands ever disables itself.
        /// </summary>
        public ICommand PopupContentLoadedCommand
        {
            get { return _popupContentLoadedCommand ?? (_popupContentLoadedCommand = new DelegateCommand<PopUpContentLoadedMessage>(message => CreatePopup(message.PopupContentItems), message => true)); }
        }

        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new DelegateCommand<RoutedEventArgs>(eventArgs => ClosePopup(), eventArgs => true)); }
        }

        public ICommand BackCommand
        {
            get { return _backCommand ?? (_backCommand = new DelegateCommand<RoutedEventArgs>(eventArgs => NavigateContent(false), eventArgs => true)); }
        }

        public ICommand ForwardCommand
        {
            get { return _forwardCommand ?? (_forwardCommand = new DelegateCommand<RoutedEventArgs>(eventArgs => NavigateContent(true), eventArgs => true)); }
        }

        public ICommand MaximizeCommand
        {
            get { return _maximizeCommand ?? (_maximizeCommand = new DelegateCommand<RoutedEventArgs>(eventArgs => MaximizePopup(), eventArgs => true)); }
        }

        public ICommand MinimizeCommand
        {
            get { return _minimizeCommand ?? (_minimizeCommand = new DelegateCommand<RoutedEventArgs>(eventArgs => MinimizePopup(), eventArgs => true)); }
        }

        public PopUpViewModel()
        {
            // Registers this instance with the shared Messenger.Default. Each
            // PopUpContentLoadedMessage is executed through PopupContentLoadedCommand, so a
            // message and a command binding both reach CreatePopup by the same path.
            Messenger.Default.Register<PopUpContentLoadedMessage>(this, message => PopupContentLoadedCommand.Execute(message));

            // Starts at the minimized size with IsMinimized set. IsMaximized keeps its default of
            // false, and IsVisible stays false until content arrives.
            PopupWidth = MIN_WIDTH;
            PopupHeight = MIN_HEIGHT;
            IsMinimized = true;
            SelectedIndex = 0;
        }

        private void CreatePopup(IList<PopUpContentItem> messagePopupContentItems)
        {
            // Selections on the previous entries' layers have to be cleared before Clear, because
            // DeselectFeatures only reaches layers that are still in the collection.
            DeselectFeatures();
            PopUpContentItems.Clear();

            // An empty list leaves the collection empty and hides the popup below. It does not
            // touch ContentViewModel, SelectedIndex or the counter.
            if (messagePopupContentItems.Count > 0)
            {
                foreach (var item in messagePopupContentItems)
                {
                    PopUpContentItems.Add(new PopUpContentItemViewModel(item));
                }

                // Resetting the index after the items are added makes the navigation flags
                // re-evaluate against the new count.
                SelectedIndex = 0;
                ContentViewModel = PopUpContentItems[SelectedIndex];
                ContentViewModel.FeatureLayer.SelectFeature(ContentViewModel.Feature);
                // The counter shows only for two or more entries. With 3 entries it reads (1 of 3
                // features).
                CanShowItemCounter = PopUpContentItems.Count > 1;
                ItemCounterString = $"({SelectedIndex + 1} of {PopUpContentItems.Count} features)";
            }

            IsVisible = (messagePopupContentItems.Count > 0);
        }

        private void ClosePopup()
        {
            IsVisible = false;
            DeselectFeatures();
        }

        private void DeselectFeatures()
        {
            foreach (var item in PopUpContentItems)
            {
                // ClearSelection empties the layer's whole selection, not only the popup's
                // feature. A layer shared by several entries is cleared once for each entry.
                item.FeatureLayer.ClearSelection();
            }
        }

        private void NavigateContent(bool isForward)
        {
            // The index changes first, which raises the navigation flags, and the new value then
            // picks the entry. Moving forward from index 1 of 3 shows the third entry, and the
            // counter becomes (3 of 3 features).
            if (isForward)
                SelectedIndex++;
            else
                SelectedIndex--;

            // Deselecting before selecting leaves only the newly shown feature highlighted across
            // all listed layers.
            DeselectFeatures();
            ContentViewModel = PopUpContentItems[SelectedIndex];
            ContentViewModel.FeatureLayer.SelectFeature(ContentViewModel.Feature);
            ItemCounterString = $"({SelectedIndex + 1} of {PopUpContentItems.Count} features)";
        }

        /// <summary>
        /// Setting both flags keeps IsMaximized and IsMinimized opposite to each other, so the view
        /// can bind to either one.
        /// </summary>
        private void MaximizePopup()
        {
            PopupWidth = MAX_WIDTH;
            PopupHeight = MAX_HEIGHT;
            IsMaximized = true;
            IsMinimized = false;
        }

        private void MinimizePopup()
        {
            PopupWidth = MIN_WIDTH;
            PopupHeight = MIN_HEIGHT;
            IsMinimized = true;
            IsMaximized = false;
        }
    }
}
