/*
 * Lets the user edit a list of custom map layers backed by shapefiles. On Load the layer grid is
 * bound to the configuration's CustomLayers list, and the selected row sets _currentLayer, which
 * SetImportControls uses to fill and enable every settings control. Adding or browsing opens a
 * .shp file and loads it through the feature layer provider. The geometry type, symbology, label
 * fields and popup are then taken from the feature table before the layer joins the configuration
 * and its row is selected. The layer name syncs both ways between the text box and the layer's
 * PropertyChanged, and each handler is unhooked while the other side is written so that one write
 * does not echo back.
 */
using Jallalin.ZalnoZa.Gui.Controls;
using WelleLia.ArcGISMap.Providers;
using WelleLia.ArcGISMap.Utilities;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;
using WelleLia.CubeBrowser.Data.Map;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Esri.ArcGISRuntime.Data;

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    public partial class PanelCustomLayersConfiguration : UserControl
    {
        /// <summary>
        /// Name given to a freshly created layer before its file name is applied. SetImportControls
        /// disables the grid, Remove, Up and Down while the current layer carries this name.
        /// </summary>
        private const string NEW_LAYER = "New Layer";
        /// <summary>
        /// Replaced by a new empty configuration in the click handlers if it is null.
        /// </summary>
        private CustomLayersConfiguration _customLayersConfiguration;
        /// <summary>
        /// The layer shown in the settings controls. When it is null, SetImportControls disables
        /// those controls and clears the text boxes.
        /// </summary>
        private CustomLayerConfiguration _currentLayer;

        private readonly IFeatureLayerProvider _featureLayerProvider;
        /// <summary>
        /// Layer Id to select once Load runs; -1, which the single-argument constructor passes,
        /// means no preselection.
        /// </summary>
        private int _preselectedLayer { get; }

        public PanelCustomLayersConfiguration(CustomLayersConfiguration customLayersConfiguration) :this(customLayersConfiguration, -1)
        {
        }
        /// <summary>
        /// layerId is matched against each bound layer's Id in CustomLayerPanel_Load, because the
        /// grid is not bound until then.
        /// </summary>
        public PanelCustomLayersConfiguration(CustomLayersConfiguration customLayersConfiguration, int layerId)
        {
            InitializeComponent();
            _featureLayerProvider = new FileFeatureLayerProvider();
            _customLayersConfiguration = customLayersConfiguration;

            // Only the designer's LayerColumn, bound to the Name property, is shown; no column is
            // generated per property.
            dataGridViewCustomLayers.AutoGenerateColumns = false;

            LayerLabelControl.Enabled = false;
            cbLabelEnabled.Enabled = false;

            Load += CustomLayerPanel_Load;
            _preselectedLayer = layerId;
        }

        private void DataGridViewCustomLayers_SelectionChanged(object sender, EventArgs e)
        {
            // Prefers the first fully selected row and falls back to the current row. Either may
            // give null, which disables the settings controls.
            var configuration = (dataGridViewCustomLayers.SelectedRows.Count > 0) ?
                dataGridViewCustomLayers.SelectedRows[0].DataBoundItem as CustomLayerConfiguration :
                dataGridViewCustomLayers.CurrentRow?.DataBoundItem as CustomLayerConfiguration;
            _currentLayer = configuration;
            SetImportControls();
        }

        private void CustomLayerPanel_Load(object sender, EventArgs e)
        {
            dataGridViewCustomLayers.DataSource = _customLayersConfiguration.CustomLayers;
            // Attached after the DataSource assignment, so selection changes raised while binding
            // do not reach this handler.
            dataGridViewCustomLayers.SelectionChanged += DataGridViewCustomLayers_SelectionChanged;
            // The default selection is cleared first. SelectRow then raises SelectionChanged,
            // which sets _currentLayer. If no Id matches, no row stays selected.
            if (_preselectedLayer != -1)
            {
                dataGridViewCustomLayers.ClearSelection();
                foreach (DataGridViewRow row in dataGridViewCustomLayers.Rows)
                {
                    int? id = (row.DataBoundItem as CustomLayerConfiguration)?.Id;
                    if (id == _preselectedLayer)
                    {
                        SelectRow(dataGridViewCustomLayers.Rows.IndexOf(row));
                        break;
                    }
                }
            }

            // Subscribes only to whichever layer is current when Load finishes.
            if (_currentLayer != null)
            {
                _currentLayer.PropertyChanged += _currentLayer_PropertyChanged;
            }
        }

        /// <summary>
        /// Only Name changes matter. TextChanged is detached while the box is written so the new
        /// text is not pushed back into the layer.
        /// </summary>
        private void _currentLayer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(_currentLayer.Name))
            {
                return;
            }

            tbCustomLayerName.TextChanged -= tbCustomLayerName_TextChanged;
            tbCustomLayerName.Text = _currentLayer.Name;
            tbCustomLayerName.TextChanged += tbCustomLayerName_TextChanged;
        }

        /// <summary>
        /// Browse reuses the current layer rather than creating one, and unlike Add it does not
        /// check for a spatial reference.
        /// </summary>
        private void btnLoadCustomLayer_Click(object sender, EventArgs e)
        {
            if (_currentLayer == null)
            {
                return;
            }

            var dialog = new OpenFileDialog { InitialDirectory = Application.ExecutablePath, Filter = "Shape files (*.shp)|*.shp" };
            dialog.ShowDialog();

            // A cancelled dialog leaves FileName empty, so nothing changes.
            if (string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            tbCustomLayerName.Text = Path.GetFileNameWithoutExtension(dialog.FileName);
            tbCustomLayerPath.Text = dialog.FileName;

            // These values are written before the load attempt, so a failed load leaves the new
            // path and name on the layer.
            _currentLayer.LayerUrl = tbCustomLayerPath.Text;
            _currentLayer.Name = tbCustomLayerName.Text.Trim();
            // Id comes from the object's hash code, and the duplicate check below compares by Id.
            _currentLayer.Id = _currentLayer.GetHashCode();
            _currentLayer.SortOrder = 1;

            ShapefileFeatureTable shapefiletable;
            if (!_featureLayerProvider.TryLoadFeatureTable(_currentLayer?.LayerUrl, out shapefiletable))
            {
                MessageBox.Show(@"Cannot load custom shape from location " + _currentLayer?.LayerUrl);
                return;
            }
            // SetLayerSymbology must run first because SetLayerLabel reads the GeometryType it
            // stores.
            SetLayerSymbology(shapefiletable);
            SetLayerLabel(shapefiletable);
            SetLayerPopup(shapefiletable);

            if (_customLayersConfiguration == null)
            {
                _customLayersConfiguration = new CustomLayersConfiguration();
            }

            // A layer that is already listed under the same Id is not added a second time.
            if (_customLayersConfiguration.CustomLayers.All(c => c.Id != _currentLayer.Id))
            {
                _customLayersConfiguration.Add(_currentLayer);
            }
            // Selects the row that holds the loaded layer.
            SelectRow(_customLayersConfiguration.CustomLayers.IndexOf(_currentLayer));

            SetImportControls();
        }

        /// <summary>
        /// Builds one popup attribute per editable field, with the alias equal to the field name.
        /// Title and Id are copied from the layer as they stand now.
        /// </summary>
        private void SetLayerPopup(ShapefileFeatureTable shapefiletable)
        {
            var popup = new MapPopup {Id = _currentLayer.Id, Title = _currentLayer.Name};
            shapefiletable.Fields.Where(c=>c.IsEditable).ToList().ForEach(oneField =>
            {
                popup.Attributes.Add(new MapPopupAttribute { FieldName = oneField.Name, FieldAlias = oneField.Name });
            });
            _currentLayer.Popup = popup;
        }

        /// <summary>
        /// LayerFields gets the editable field names in table order, and the first becomes
        /// LabelField. For editable fields NAME and AREA, LabelField is NAME. With no editable
        /// fields, LabelField and LabelsDeclaration keep their old values.
        /// </summary>
        private void SetLayerLabel(ShapefileFeatureTable shapefiletable)
        {
            var layerFields = shapefiletable.Fields.Where(c => c.IsEditable).ToList();
            _currentLayer.LayerFields = new List<string>(layerFields.Count);
            foreach (var oneField in layerFields)
            {
                _currentLayer.LayerFields.Add(oneField.Name);
            }
            if (_currentLayer.LayerFields.Count <= 0)
            {
                return;
            }

            _currentLayer.LabelField = _currentLayer.LayerFields[0];
            _currentLayer.LabelsDeclaration = LayerLabelControl.LabelProvider.GetDefaultLabelDeclaration(
                    _currentLayer.LabelField, (Esri.ArcGISRuntime.Geometry.GeometryType) _currentLayer.GeometryType);
        }

        private void SetLayerSymbology(ShapefileFeatureTable shapefiletable)
        {
            // Stored as an int and cast back to GeometryType in SetLayerLabel.
            _currentLayer.GeometryType = (int)shapefiletable.GeometryType;
            _currentLayer.SymbologyConfiguration = SymbologyFactory.GetSymbologyConfiguration(shapefiletable.GeometryType);
        }

        /// <summary>
        /// Creates a new layer from the chosen file. If loading fails or the table has no spatial
        /// reference, the previous current layer is restored and nothing is added.
        /// </summary>
        private void btnAddCustomLayer_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { InitialDirectory = Application.ExecutablePath, Filter = "Shape files (*.shp)|*.shp" };
            dialog.ShowDialog();

            if (string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            var previousLayer = _currentLayer;
            _currentLayer = new CustomLayerConfiguration(0) { Name = NEW_LAYER };

            _currentLayer.LayerUrl = dialog.FileName;
            _currentLayer.Name = Path.GetFileNameWithoutExtension(dialog.FileName).Trim();
            ShapefileFeatureTable shapefiletable;
            if (!_featureLayerProvider.TryLoadFeatureTable(_currentLayer?.LayerUrl, out shapefiletable))
            {
                MessageBox.Show(@"Cannot load custom shape from location " + _currentLayer?.LayerUrl);
                // Restoring keeps the panel pointing at the layer it showed before the attempt.
                _currentLayer = previousLayer;
                return;
            }

            // A table without a spatial reference is rejected before any field of the layer is
            // filled in.
            if (shapefiletable.SpatialReference == null)
            {
                MessageBox.Show(@"Cannot load custom shape. Projection definition file is missing");
                _currentLayer = previousLayer;
                return;
            }

            tbCustomLayerName.Text = _currentLayer.Name;
            tbCustomLayerPath.Text = _currentLayer.LayerUrl;
            _currentLayer.Id = _currentLayer.GetHashCode();
            _currentLayer.SortOrder = 1;
            _currentLayer.IsLoadable = true;

            SetLayerSymbology(shapefiletable);
            SetLayerLabel(shapefiletable);
            SetLayerPopup(shapefiletable);
            if (_customLayersConfiguration == null)
            {
                _customLayersConfiguration = new CustomLayersConfiguration();
            }

            if (_customLayersConfiguration.CustomLayers.All(c => c.Id != _currentLayer.Id))
            {
                _customLayersConfiguration.Add(_currentLayer);
            }
            // Selects the last row, where Add places the new layer. If a layer with the same Id
            // already existed, nothing is added, yet the last row is still selected.
            SelectRow(_customLayersConfiguration.CustomLayers.Count - 1);

            SetImportControls();
        }

        /// <summary>
        /// Refreshes every settings control from _currentLayer, so it must run after each change of
        /// that field.
        /// </summary>
        private void SetImportControls()
        {
            gbLabelDeclaration.Enabled = _currentLayer != null;
            gbLayerLabels.Enabled = _currentLayer != null;
            grbCustomLayerSettings.Enabled = _currentLayer != null;

            tbCustomLayerName.Text = _currentLayer?.Name;
            tbCustomLayerPath.Text = _currentLayer?.LayerUrl;

            // With a null layer, null != NEW_LAYER is true, so the grid and buttons stay enabled
            // when nothing is selected.
            dataGridViewCustomLayers.Enabled = _currentLayer?.Name != NEW_LAYER;
            btnRemoveLayer.Enabled = _currentLayer?.Name != NEW_LAYER;
            btnUp.Enabled = _currentLayer?.Name != NEW_LAYER;
            btnDown.Enabled = _currentLayer?.Name != NEW_LAYER;

            btnLoadCustomLayer.Enabled = _currentLayer != null;
            tbCustomLayerName.Enabled = _currentLayer != null;
            tbCustomLayerPath.Enabled = _currentLayer != null;

            // Enabled only when there are at least two fields. With one field, or a null layer (a
            // null comparison yields false), it stays disabled.
            cbLabelEnabled.Enabled = _currentLayer?.LayerFields.Count > 1;
            LayerLabelControl.Layer = _currentLayer;
            cbLabelEnabled.Checked = !string.IsNullOrEmpty(_currentLayer?.LabelsDeclaration);

            // Each name is wrapped in an object with a Name property so the FieldName column,
            // bound to "Name", can show it. A null layer unbinds the grid.
            dataGridViewLayerFields.DataSource = _currentLayer?.LayerFields.Select(c => new {Name = c}).ToList();

            SetSymbologyControl();
        }

        private void SetSymbologyControl()
        {
            // The old symbology control is removed on every call, so at most one is shown. When
            // the factory returns null, the panel stays empty.
            pnlSymbologyPlaceholder.Controls.Clear();
            if (_currentLayer == null)
            {
                return;
            }
            var symbologyControl = SymbologyFactory.GetSymbologyControl(_currentLayer.SymbologyConfiguration);
            if (symbologyControl == null)
            {
                return;
            }
            symbologyControl.SetValues(_currentLayer.SymbologyConfiguration, _currentLayer.LayerUrl);
            pnlSymbologyPlaceholder.Controls.Add(symbologyControl);
        }

        /// <summary>
        /// Removes the layer of every selected row. _currentLayer is not changed here, so the
        /// controls are refreshed from the layer that was current.
        /// </summary>
        private void btnRemoveLayer_Click(object sender, EventArgs e)
        {
            foreach (var selectedRow in dataGridViewCustomLayers.SelectedRows)
            {
                var currentLayer = (selectedRow as DataGridViewRow).DataBoundItem as CustomLayerConfiguration;
                _customLayersConfiguration.Remove(currentLayer);
            }

            SetImportControls();

        }

        /// <summary>
        /// Moves the first selected layer one place up: index 2 becomes 1. A layer already at index
        /// 0 stays.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (dataGridViewCustomLayers.SelectedRows.Count == 0)
            {
                return;
            }
            var selectedRow = dataGridViewCustomLayers.SelectedRows[0];
            var selecteConfiguration = selectedRow.DataBoundItem as CustomLayerConfiguration;
            var currentPosition = _customLayersConfiguration.CustomLayers.IndexOf(selecteConfiguration);
            if (currentPosition == 0)
            {
                return;
            }
            currentPosition--;
            ShiftLayers(selecteConfiguration, currentPosition);
            SelectRow(currentPosition);
        }

        /// <summary>
        /// Removes the layer and reinserts it at the target index, then calls the configuration's
        /// Sort.
        /// </summary>
        private void ShiftLayers(CustomLayerConfiguration selecteConfiguration, int currentPosition)
        {
            _customLayersConfiguration.CustomLayers.Remove(selecteConfiguration);
            _customLayersConfiguration.CustomLayers.Insert(currentPosition, selecteConfiguration);
            _customLayersConfiguration.Sort();
        }

        /// <summary>
        /// Mirrors btnUp_Click. The last layer, at Count - 1, stays in place.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (dataGridViewCustomLayers.SelectedRows.Count == 0)
            {
                return;
            }

            var selectedRow = dataGridViewCustomLayers.SelectedRows[0];
            var selecteConfiguration = selectedRow.DataBoundItem as CustomLayerConfiguration;
            var currentPosition = _customLayersConfiguration.CustomLayers.IndexOf(selecteConfiguration);
            if (currentPosition == _customLayersConfiguration.CustomLayers.Count - 1)
            {
                return;
            }
            currentPosition++;
            ShiftLayers(selecteConfiguration, currentPosition);
            SelectRow(currentPosition);
        }

        /// <summary>
        /// The handler is detached while rows are deselected so that the deselection does not set
        /// _currentLayer to null. It is reattached before the target row is selected, so that
        /// selection updates _currentLayer and the controls. currentPosition must be a valid row
        /// index, since Rows[-1] throws.
        /// </summary>
        private void SelectRow(int currentPosition)
        {
            dataGridViewCustomLayers.SelectionChanged -= DataGridViewCustomLayers_SelectionChanged;
            foreach (DataGridViewRow row in dataGridViewCustomLayers.Rows)
            {
                row.Selected = false;
            }

            dataGridViewCustomLayers.SelectionChanged += DataGridViewCustomLayers_SelectionChanged;

            dataGridViewCustomLayers.Rows[currentPosition].Selected = true;
            dataGridViewCustomLayers.CurrentCell = dataGridViewCustomLayers.Rows[currentPosition].Cells[0];
        }

        /// <summary>
        /// In both checked states the layer's declaration is read back from LayerLabelControl; the
        /// checkbox also turns the control on or off.
        /// </summary>
        private void cbLabelEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (_currentLayer == null)
            {
                LayerLabelControl.Enabled = false;
                return;
            }

            LayerLabelControl.Enabled = cbLabelEnabled.Checked;
            _currentLayer.LabelsDeclaration = LayerLabelControl.GetLabelDeclaration();
        }


        /// <summary>
        /// PropertyChanged is detached while Name is set so the new name is not written back into
        /// this box. Update repaints the grid row showing the name.
        /// </summary>
        private void tbCustomLayerName_TextChanged(object sender, EventArgs e)
        {
            if (_currentLayer == null)
            {
                return;
            }
            _currentLayer.PropertyChanged -= _currentLayer_PropertyChanged;
            _currentLayer.Name = tbCustomLayerName.Text.Trim();
            dataGridViewCustomLayers.Update();
            _currentLayer.PropertyChanged += _currentLayer_PropertyChanged;
        }

        /// <summary>
        /// Rows in the field grid never stay selected, because any selection change is cleared at
        /// once.
        /// </summary>
        private void dataGridViewLayerLabels_SelectionChanged(object sender, EventArgs e)
        {
            dataGridViewLayerFields.ClearSelection();
        }
    }
}
