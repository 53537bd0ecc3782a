/*
 * Holds one node of a WPF layer tree, either a folder or an operational-layer leaf, each wrapping
 * an OperationalLayer. Layer, label and legend checkboxes cascade down to the children and back up
 * to the parents, where a parent is on when any child is on. Leaves record each change in
 * Configuration.MapState and announce it through Messenger. ApplyFilter hides nodes whose names do
 * not match, but keeps any folder that has a visible leaf. Text and background brushes mark layers
 * that have a custom definition expression and the folders that contain them, and the commands
 * send messages that open dialogs, zoom, or remove custom and buffer layers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Messages;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration;
using WelleLia.CubeBrowser.Data.Configuration.BufferLayers;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace WelleLia.ArcGISMap.ViewModels
{
	public class TreeNodeViewModel : ViewModelBase
	{
		/// <summary>
		/// Icon URIs are built as IMAGE_ROOT + key + EXTENSION, for example
		/// "../Images/folderOpen.png".
		/// </summary>
		private const string IMAGE_ROOT = "../Images/";
		private const string FOLDER = "folder";
		private const string FOLDER_OPEN = "folderOpen";
		private const string LEAF = "leaf";
		private const string ERROR = "error";
		private const string EXTENSION = ".png";
		private const string TOOLTIP_TEXT = "Layer not visible at current map scale.";
		/// <summary>
		/// Turning on a node that has more leaves than this asks for confirmation first: 20 leaves
		/// pass silently, 21 show a prompt.
		/// </summary>
		private const int LIMIT_LAYERS = 20;

		/// <summary>
		/// Static and shared by every node; each constructor rewrites all four entries, so lookups
		/// by key succeed once any node exists.
		/// </summary>
		private static readonly IDictionary<string, ImageSource> _imageMap = new Dictionary<string, ImageSource>();
		private OperationalLayer _layer;
		private bool _isBufferSelectionVisible;
		private bool _isFilterSelectionVisible;
		private bool _isLayerVisible;
		private bool _isLabelVisible;
		private bool _isLegendVisible;
		private bool _isExpanded;
		/// <summary>
		/// Nodes start visible and ApplyFilter changes this; while it is false, the three
		/// SetIs…Visible methods ignore every change.
		/// </summary>
		private bool _isVisible = true;

		private ImageSource _icoUrl;

		private Brush _textColor = Brushes.Black;
		private Brush _backgroundColor;
		private string _toolTipText = TOOLTIP_TEXT;
		private bool _isLayerVisibleInScale = true;
		private RelayCommand _deleteCommand;
		private RelayCommand<EventArgs> _clickCommand;
		private RelayCommand _zoomCommand;
		private RelayCommand _settingsCommand;
		private RelayCommand _filterByAttributeCommand;
		private RelayCommand _bufferSelectionCommand;
		public MapConfiguration Configuration { get; set; }

		public OperationalLayer Layer
		{
			get { return _layer; }
			set
			{
				_layer = value;
				RaisePropertyChanged(() => Layer);
			}
		}

		public TreeNodeViewModel Parent { get; set; }

		public ObservableCollection<TreeNodeViewModel> Children { get; set; }

		public string Name { get { return Layer.Name; } }

		/// <summary>
		/// Only layers of type Operational are leaves; every other type acts as a folder whose
		/// state comes from Children.
		/// </summary>
		public bool IsLeaf { get { return Layer.Type == ELayerType.Operational; } }

		public bool IsBufferSelectionVisible
		{
			// Buffer and filter actions are offered only while the layer is checked and is not
			// itself a buffer layer.
			get { return _isLayerVisible && !(Layer is BufferOperationalLayer); }
			set { _isBufferSelectionVisible = value; }
		}

		public bool IsFilterSelectionVisible
		{
			get { return _isLayerVisible && !(Layer is BufferOperationalLayer); }
			set { _isFilterSelectionVisible = value; }
		}

		public bool IsLayerVisible
		{
			get { return _isLayerVisible; }
			set
			{
				// Counts the leaves under Children, so a leaf counts 0 and never prompts. A folder
				// holding 25 leaves asks "25 layers selected."; answering No leaves every state
				// unchanged.
				var layersCount = GetTotalLeafCount(Children);

				if (value && layersCount > LIMIT_LAYERS)
				{
					var result = MessageBox.Show("Do you want to continue?", $"{layersCount} layers selected.", MessageBoxButton.YesNo);

					if (result == MessageBoxResult.Yes)
					{
						SetIsLayerVisible(true);
					}
				}
				else
				{
					SetIsLayerVisible(value);
				}
			}
		}

		public bool IsLabelVisible
		{
			get { return _isLabelVisible; }
			set { SetIsLabelVisible(value); }
		}

		public bool IsLegendVisible
		{
			get { return _isLegendVisible; }
			set { SetIsLegendVisible(value); }
		}

		/// <summary>
		/// Unlike IsLegendVisible, this reads the layer's own LegendVisible setting; a folder
		/// reports true when any descendant leaf has it. SetIsLegendVisible uses it to limit its
		/// cascade.
		/// </summary>
		public bool LegendVisible
		{
			get
			{
				if (!IsLeaf)
				{
					return Children.Any(node => node.LegendVisible);
				}

				return Layer.LegendVisible;
			}
		}

		public bool LabelVisible
		{
			get
			{
				if (!IsLeaf)
				{
					return Children.Any(node => node.LabelVisible);
				}

				return Layer.LabelVisible;
			}
		}

		public bool IsExpanded
		{
			get { return _isExpanded; }
			set
			{
				if (value != _isExpanded)
				{
					_isExpanded = value;
					if (_isExpanded)
					{
						// Expanding also sets IsVisible on each direct child, which undoes a
						// filter hide for them.
						IcoUrl = IsLeaf ? _imageMap[LEAF] : _imageMap[FOLDER_OPEN];

						foreach (var node in Children)
						{
							node.IsVisible = true;
						}
					}
					else
					{
						IcoUrl = IsLeaf ? _imageMap[LEAF] : _imageMap[FOLDER];
					}

					RaisePropertyChanged(() => IsExpanded);
				}
			}
		}

		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				if (value != _isVisible)
				{
					_isVisible = value;
					RaisePropertyChanged(() => IsVisible);
				}
			}
		}

		/// <summary>
		/// The getter never reads _icoUrl and works the icon out from the current state each time.
		/// The setter only raises the notification so that bindings read it again. An unloadable
		/// custom leaf shows the error icon ahead of the leaf icon.
		/// </summary>
		public ImageSource IcoUrl
		{
			get
			{
				if (IsLeaf)
				{
					var customLayer = _layer as CustomOperationalLayer;

					if (customLayer != null && customLayer.IsLoadable == false)
					{
						return _imageMap[ERROR];
					}
				}

				if (IsLeaf)
				{
					return _imageMap[LEAF];
				}

				if (IsExpanded)
				{
					return _imageMap[FOLDER_OPEN];
				}

				return _imageMap[FOLDER];
			}
			set
			{
				_icoUrl = value;
				RaisePropertyChanged(() => IcoUrl);
			}
		}

		public Brush TextColor
		{
			get { return _textColor; }
			set
			{
				if (!Equals(value, _textColor))
				{
					_textColor = value;
					RaisePropertyChanged(() => TextColor);
				}
			}
		}

		public Brush BackgroundColor
		{
			get { return _backgroundColor; }
			set
			{
				_backgroundColor = value;
				RaisePropertyChanged(() => BackgroundColor);
			}
		}

		public string ToolTipText
		{
			get { return _toolTipText; }
			set
			{
				if (value != _toolTipText)
				{
					_toolTipText = value;
					RaisePropertyChanged(() => ToolTipText);
				}
			}
		}

		public bool IsLayerVisibleInScale
		{
			get { return _isLayerVisibleInScale; }
			set
			{
				if (value != _isLayerVisibleInScale)
				{
					_isLayerVisibleInScale = value;

					// Out of scale, the text turns gray; back in scale, ResolveTextColor restores
					// the filter-dependent colour.
					TextColor = value ? ResolveTextColor(this) : Brushes.Gray;

					RaisePropertyChanged(() => IsLayerVisibleInScale);
				}
			}
		}

		public bool IsCustomLayer { get; private set; }

		/// <summary>Custom layers and buffer layers can be removed from the tree.</summary>
		public bool IsRemoveVisible => IsCustomLayer || Layer is BufferOperationalLayer;

		/// <summary>
		/// Each command is created on first access and then cached in its field.
		/// </summary>
		public ICommand RemoveCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(OnDelete));

		public ICommand ClickCommand => _clickCommand ?? (_clickCommand = new RelayCommand<EventArgs>(OnClick));

		public ICommand ZoomCommand => _zoomCommand ?? (_zoomCommand = new RelayCommand(OnZoom));

		public ICommand SettingsCommand => _settingsCommand ?? (_settingsCommand = new RelayCommand(OnSettingsClick));

		public ICommand FilterByAttributeCommand => _filterByAttributeCommand ?? (_filterByAttributeCommand = new RelayCommand(OnFilterByAttributeClick));

		public ICommand BufferSelectionCommand => _bufferSelectionCommand ?? (_bufferSelectionCommand = new RelayCommand(OnBufferSelectionClick));

		#region Ctor

		/// <summary>
		/// Layer must be assigned before SetCustomFilters, which reads _layer.Id. Parent is still
		/// null here, so the parent highlighting inside SetNodeColors reaches no ancestors yet.
		/// IsCustomLayer is matched by name against the configured custom layers.
		/// </summary>
		public TreeNodeViewModel(OperationalLayer layer, MapConfiguration configuration)
		{
			Layer = layer;
			Configuration = configuration;
			Children = new ObservableCollection<TreeNodeViewModel>();

			SetIconUrls();
			SetCustomFilters();

			IsCustomLayer = Configuration.CustomLayersConfiguration.CustomLayers.Any(x => x.Name == Name);
			layer.PropertyChanged += Layer_PropertyChanged;
		}

		#endregion

		#region Protected methods

		protected void SendMessageToSelectLayer()
		{
			if (!(Layer is BufferOperationalLayer))
			{
				// Sends the node's three current flags together; buffer layers never send this
				// message.
				Messenger.Default.Send(new OperationalLayerSelectionMessage(Layer, _isLayerVisible, _isLabelVisible, _isLegendVisible));
			}
		}

		protected void SendMessageToSelectDeselectBufferLayer()
		{
			// A checked buffer layer sends its full BufferSettings as a settings-changed event,
			// and an unchecked one sends a removal event instead.
			if (!(Layer is BufferOperationalLayer BufferLayer))
				return;

			if (_isLayerVisible)
			{
				Messenger.Default.Send(new BufferSelectionSettingsChangedEvent(BufferLayer, false)
				{
					BufferId = BufferLayer.BufferSettings.BufferId,
					BufferDistance = BufferLayer.BufferSettings.BufferDistance,
					OutlineWidth = BufferLayer.BufferSettings.OutlineWidth,
					BufferLayerName = BufferLayer.BufferSettings.BufferLayerName,
					BufferColor = BufferLayer.BufferSettings.BufferColor,
					OutlineColor = BufferLayer.BufferSettings.OutlineColor,
					Transparent = BufferLayer.BufferSettings.Transparent,
					SelectedFeatures = BufferLayer.BufferSettings.SelectedFeatures,
					UseGeodesicCurveType = BufferLayer.BufferSettings.UseGeodesicCurveType,
					DissolveBuffer = BufferLayer.BufferSettings.DissolveBuffer
				});
			}
			else
			{
				Messenger.Default.Send(new BufferRemoveEvent(BufferLayer.BufferSettings));
			}
		}

		protected void SetIsLayerVisible(bool value, bool updateChildren = true, bool updateParent = true)
		{
			// The guard skips both unchanged values and hidden nodes, which also ends the
			// recursion once a node already holds the value.
			if (_isLayerVisible != value && IsVisible)
			{
				_isLayerVisible = value;
				_isBufferSelectionVisible = value && !(Layer is BufferOperationalLayer);
				_isFilterSelectionVisible = value && !(Layer is BufferOperationalLayer);

				// Only leaves write MapState and send messages; folders just relay the change.
				if (IsLeaf)
				{
					Configuration.MapState.SetLayerVisibility(Layer.Id, value);
					SendMessageToSelectLayer();
					SendMessageToSelectDeselectBufferLayer();
				}

				if (updateChildren)
				{
					foreach (var node in Children)
					{
						// Children get updateParent false so they do not each recompute this node,
						// which is already being set.
						node.SetIsLayerVisible(value, updateChildren: true, updateParent: false);
					}
				}

				if (updateParent && Parent != null)
				{
					ObservableCollection<TreeNodeViewModel> siblings = Parent.Children;
					// This node's field is already updated, so the parent sees the new value. For
					// example, with leaf A on and leaf B off, turning A off makes the parent off;
					// with B on, it stays on.
					Parent.SetIsLayerVisible(siblings.Any(sibling => sibling.IsLayerVisible), updateParent: true, updateChildren: false);
				}

				RaisePropertyChanged(() => IsLayerVisible);
				RaisePropertyChanged(() => IsBufferSelectionVisible);
				RaisePropertyChanged(() => IsFilterSelectionVisible);
			}
		}

		protected void SetIsLabelVisible(bool value, bool updateChildren = true, bool updateParent = true)
		{
			if (_isLabelVisible != value && IsVisible)
			{
				_isLabelVisible = value;

				if (IsLeaf)
				{
					Configuration.MapState.SetLabelVisibility(Layer.Id, value);
					SendMessageToSelectLayer();
				}

				if (updateChildren)
				{
					// Only children whose configuration allows labels receive the cascade, so a
					// leaf whose layer has LabelVisible false never gets labels from its folder.
					var children = Children.Where(node => node.LabelVisible);

					foreach (var node in children)
					{
						node.SetIsLabelVisible(value, updateChildren: true, updateParent: false);
					}
				}

				if (updateParent && Parent != null)
				{
					ObservableCollection<TreeNodeViewModel> siblings = Parent.Children;
					Parent.SetIsLabelVisible(siblings.Any(sibling => sibling.IsLabelVisible), updateParent: true, updateChildren: false);
				}

				RaisePropertyChanged(() => IsLabelVisible);
			}
		}

		protected void SetIsLegendVisible(bool value, bool updateChildren = true, bool updateParent = true)
		{
			if (_isLegendVisible != value && IsVisible)
			{
				_isLegendVisible = value;

				if (IsLeaf)
				{
					Configuration.MapState.SetLegendVisibility(Layer.Id, value);
					SendMessageToSelectLayer();
				}

				if (updateChildren)
				{
					// Legend follows the same filtered cascade as labels, using each child's
					// LegendVisible.
					var children = Children.Where(node => node.LegendVisible);

					foreach (var node in children)
					{
						node.SetIsLegendVisible(value, updateChildren: true, updateParent: false);
					}
				}

				if (updateParent && Parent != null)
				{
					Parent.SetIsLegendVisible(Parent.Children.Any(sibling => sibling.IsLegendVisible), updateParent: true, updateChildren: false);
				}

				RaisePropertyChanged(() => IsLegendVisible);
			}
		}

		/// <summary>
		/// The public entry cascades both down and up.
		/// </summary>
		public void SetOptions(bool isSelected, bool isLabelSelected, bool isLegendSelected)
		{
			SetOptions(isSelected, isLabelSelected, isLegendSelected, true, true);
		}

		protected void SetOptions(bool isSelected, bool isLabelSelected, bool isLegendSelected, bool updateChildren,
			bool updateParent)
		{
			// Writes the fields directly, so unlike the SetIs…Visible methods it ignores IsVisible
			// and does not touch MapState. It also expands the node.
			if (isSelected != _isLayerVisible || isLabelSelected != _isLabelVisible || isLegendSelected != _isLegendVisible)
			{
				_isLayerVisible = isSelected;
				_isLabelVisible = isLabelSelected;
				_isLegendVisible = isLegendSelected;
				IsExpanded = true;

				if (IsLeaf)
				{
					SendMessageToSelectLayer();
				}

				if (updateChildren)
				{
					foreach (var node in Children)
					{
						// Children recurse with updateParent false; the parent is then refreshed
						// once, with updateChildren false, from its children's flags.
						node.SetOptions(isSelected, isLabelSelected, isLegendSelected, true, false);
					}
				}

				if (updateParent && Parent != null)
				{
					ObservableCollection<TreeNodeViewModel> siblings = Parent.Children;
					Parent.SetOptions(siblings.Any(sibling => sibling.IsLayerVisible), siblings.Any(sibling => sibling.IsLabelVisible), siblings.Any(sibling => sibling.IsLegendVisible), false, true);
				}
				RaisePropertyChanged(() => IsLayerVisible);
				RaisePropertyChanged(() => IsLabelVisible);
				RaisePropertyChanged(() => IsLegendVisible);
			}
		}

		/// <summary>
		/// Recursion visits every node, including hidden ones, so a later filter can show them
		/// again.
		/// </summary>
		public void ApplyFilter(string filteringCriteria)
		{
			// Clearing the filter collapses every node; a non-empty filter expands every node.
			// Expanding shows every child, so it comes before the children are filtered.
			IsExpanded = !string.IsNullOrEmpty(filteringCriteria);

			// Children are filtered before this node because a folder's visibility depends on the
			// result of its leaves.
			foreach (var node in Children)
			{
				node.ApplyFilter(filteringCriteria);
			}

			// A folder stays visible when any leaf beneath it is visible. With filter "road", a
			// leaf named "Roads" matches and keeps its folder "Transport" shown.
			IsVisible = IsCriteriaMatched(filteringCriteria) || (!IsLeaf && IsAnyOfLeafsVisible(this));
		}

		private bool IsCriteriaMatched(string criteria)
		{
			// A case-insensitive substring match; a null or empty criteria matches everything.
			return string.IsNullOrEmpty(criteria) || Name.ToLowerInvariant().Contains(criteria.ToLowerInvariant());
		}

		/// <summary>
		/// Recurses through folders to the leaves. A folder with no children returns false, so it
		/// is hidden unless its own name matches.
		/// </summary>
		private bool IsAnyOfLeafsVisible(TreeNodeViewModel node)
		{
			if (!node.IsLeaf)
			{
				return node.Children.Any(IsAnyOfLeafsVisible);
			}

			return node.IsVisible;
		}

		private int GetTotalLeafCount(ObservableCollection<TreeNodeViewModel> nodes)
		{
			// A folder adds up the leaves of its subfolders, and an empty folder counts 0.
			return nodes.Select(node => node.IsLeaf ? 1 : GetTotalLeafCount(node.Children)).Sum();
		}
		#endregion

		public override string ToString()
		{
			return Name;
		}

		private void SetIconUrls()
		{
			_imageMap[FOLDER] = new BitmapImage(new Uri($"{IMAGE_ROOT}{FOLDER}{EXTENSION}", UriKind.Relative));
			_imageMap[FOLDER_OPEN] = new BitmapImage(new Uri($"{IMAGE_ROOT}{FOLDER_OPEN}{EXTENSION}", UriKind.Relative));
			_imageMap[LEAF] = new BitmapImage(new Uri($"{IMAGE_ROOT}{LEAF}{EXTENSION}", UriKind.Relative));
			_imageMap[ERROR] = new BitmapImage(new Uri($"{IMAGE_ROOT}{ERROR}{EXTENSION}", UriKind.Relative));
		}

		private void SetCustomFilters()
		{
			// A filter stored in MapState under this layer's id is applied to the layer again when
			// the node is built.
			if (Configuration.MapState.CustomLayerFilters.TryGetValue(_layer.Id, out var filter))
			{
				_layer.HasCustomDefinitionExpression = true;
				_layer.CustomLayerFilter = filter;
			}

			SetNodeColors();
		}

		/// <summary>
		/// Sets this node's text brush, makes its flag follow its own expression and refreshes
		/// every ancestor's highlight.
		/// </summary>
		public void SetNodeColors()
		{
			TextColor = ResolveTextColor(this);
			// On a leaf this flag mirrors its own HasCustomDefinitionExpression;
			// HighlightParentFolders then combines it upward.
			_layer.AttributeFilterAppliedOnChild = _layer.HasCustomDefinitionExpression;
			HighlightParentFolders(Parent);
		}

		#region Commands

		public void OnDelete()
		{
			if (Layer is CustomOperationalLayer)
			{
				// Single throws when zero or several custom layers have this name; other layer
				// types are not removed here.
				var configurationToDelete = Configuration.CustomLayersConfiguration.CustomLayers.Single(x => x.Name == Name);
				Configuration.CustomLayersConfiguration.Remove(configurationToDelete);
			}
			else if (Layer is BufferOperationalLayer)
			{
				var configurationToDelete = Configuration.BufferLayersConfiguration.BufferLayers.Single(x => x.Id == Layer.Id);
				Configuration.BufferLayersConfiguration.Remove(configurationToDelete);
				// With its layer id the map also takes the buffer's layer out of the tree.
				Messenger.Default.Send(new BufferRemoveEvent(configurationToDelete, Layer.Id));
			}
		}

		public void OnClick(EventArgs args)
		{
			// Only root nodes and children of the "Custom Layers" folder respond; any other parent
			// makes the click do nothing.
			if (Parent != null && Parent.Name != "Custom Layers")
			{
				return;
			}

			// Only a double click (ClickCount above 1) opens the dialog.
			if (args is MouseButtonEventArgs clickArgs && clickArgs.ClickCount > 1)
			{
				Messenger.Default.Send(new CustomLayerDialogOpenCommand(_layer.Id));
			}
		}

		private void OnZoom()
		{
			Messenger.Default.Send(new LayerZoomMessage(Layer));
		}

		private void OnSettingsClick()
		{
			Messenger.Default.Send(new CustomLayerDialogOpenCommand(_layer.Id));
		}

		private void OnFilterByAttributeClick()
		{
			Messenger.Default.Send(new FilterByAttributeDialogOpenMessage(Layer, IsCustomLayer));
		}

		private void OnBufferSelectionClick()
		{
			Messenger.Default.Send(new BufferSelectionDialogOpenMessage(IsCustomLayer, Layer));
		}

		#endregion

		#region Event Handlers

		private void Layer_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Reacts only to a change of HasCustomDefinitionExpression; other layer properties are
			// ignored.
			if (e.PropertyName != nameof(OperationalLayer.HasCustomDefinitionExpression))
			{
				return;
			}

			TextColor = ResolveTextColor(this);
			_layer.AttributeFilterAppliedOnChild = _layer.HasCustomDefinitionExpression;
			HighlightParentFolders(Parent);

			// Stores the layer's current filter in MapState under its id, which is where
			// SetCustomFilters reads it back.
			Configuration.MapState.SetCustomLayerFilter(_layer.Id, _layer.CustomLayerFilter);
		}

		#endregion

		#region Color handling methods

		private void HighlightParentFolders(TreeNodeViewModel node)
		{
			if (node == null)
			{
				return;
			}

			// The flag of each ancestor becomes true when any direct child's flag is true. A
			// filtered leaf therefore highlights its folder, and through that the grandfolder, up
			// to the root.
			node._layer.AttributeFilterAppliedOnChild = node.Children.Any(child => child._layer.AttributeFilterAppliedOnChild);
			node.BackgroundColor = ResolveBackgroundColor(node);

			if (node.Parent == null)
			{ 
				return; 
			}

			HighlightParentFolders(node.Parent);
		}

		private static SolidColorBrush ResolveTextColor(TreeNodeViewModel node)
		{
			// A null node, or a layer without a custom expression, gets black; any other layer
			// gets a fixed colour brush, newly created on each call.
			if (node == null || !node.Layer.HasCustomDefinitionExpression)
			{
				return Brushes.Black;
			}

			return new SolidColorBrush(Color.FromRgb(5, 70, 209));
		}

		private static SolidColorBrush ResolveBackgroundColor(TreeNodeViewModel node)
		{
			// Leaves and folders with no filtered descendant get a null background, which clears
			// any earlier highlight.
			if (node == null || node.IsLeaf || !node._layer.AttributeFilterAppliedOnChild)
			{
				return null;
			}

			return new SolidColorBrush(Color.FromRgb(255, 251, 204));
		}
		#endregion
	}
}
