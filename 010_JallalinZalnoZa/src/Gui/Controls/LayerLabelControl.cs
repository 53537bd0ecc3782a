/*
 * Lays out a two-column grid with field and placement lists and font and colour buttons, and keeps
 * them in step with one custom layer. The Layer setter loads the layer's fields, font, colour and
 * placement into the controls. After that, each list change and each confirmed font or colour
 * dialog goes through StoreChoice. StoreChoice writes the field and placement back to the layer
 * and, while the control is enabled, rebuilds the layer's declaration through GetLabelDeclaration.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelleLia.ArcGISMap.Models;
using WelleLia.ArcGISMap.Providers;
using WelleLia.CubeBrowser.Data.Configuration.CustomLayers;

namespace Jallalin.ZalnoZa.Gui.Controls
{
    /// <summary>
    /// Edits a custom layer's labels: the field shown, where it stands, its font and colour. The
    /// choice is kept on the layer (LabelField, LabelPlacement) and given as a label declaration.
    /// </summary>
    internal class LayerLabelControl : UserControl
    {
        private readonly ComboBox _fieldBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox _placementBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button _fontButton = new Button { Text = "Font..." };
        private readonly Button _colorButton = new Button { Text = "Color..." };
        private CustomLayerConfiguration _layer;
        /// <summary>
        /// Font and colour are replaced only when a loaded layer has a declaration; a layer without
        /// one keeps those of the layer edited before it.
        /// </summary>
        private Font _labelFont = new Font("Microsoft Sans Serif", 10F, FontStyle.Italic);
        private Color _labelColor = Color.Gray;

        public LayerLabelControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            layout.Controls.Add(new Label { Text = "Field", AutoSize = true }, 0, 0);
            layout.Controls.Add(_fieldBox, 1, 0);
            layout.Controls.Add(new Label { Text = "Placement", AutoSize = true }, 0, 1);
            layout.Controls.Add(_placementBox, 1, 1);
            layout.Controls.Add(_fontButton, 0, 2);
            layout.Controls.Add(_colorButton, 1, 2);
            Controls.Add(layout);

            // Placements are shown by their Text, while the selected descriptor's Value is what
            // goes to the layer and the declaration.
            _placementBox.DisplayMember = nameof(LabelPlacementDescriptor.Text);
            _placementBox.DataSource = LabelProvider.GetLabelPlacements();
            _fieldBox.SelectedIndexChanged += (sender, args) => StoreChoice();
            _placementBox.SelectedIndexChanged += (sender, args) => StoreChoice();
            _fontButton.Click += FontButton_Click;
            _colorButton.Click += ColorButton_Click;
        }

        public ILabelProvider LabelProvider { get; } = new LabelProvider();

        /// <summary>The layer edited; its fields fill the field list and its declaration the rest.</summary>
        public CustomLayerConfiguration Layer
        {
            get => _layer;
            set
            {
                // _layer stays null while the lists are refilled and reselected, so the
                // SelectedIndexChanged events this raises reach StoreChoice as no-ops instead of
                // writing a half-loaded choice over the new layer.
                _layer = null;
                // A null layer, or one without fields, leaves the field list empty.
                _fieldBox.DataSource = value?.LayerFields?.ToList();
                if (value != null && !string.IsNullOrEmpty(value.LabelsDeclaration))
                {
                    _labelFont = LabelProvider.GetLabelDeclarationFont(value.LabelsDeclaration);
                    _labelColor = LabelProvider.GetLabelDeclarationColor(value.LabelsDeclaration);
                }
                if (value?.LabelField != null)
                    _fieldBox.SelectedItem = value.LabelField;
                // The placement comes from the stored LabelPlacement first, else from the
                // declaration, else it is null.
                var placement = value?.LabelPlacement ?? (string.IsNullOrEmpty(value?.LabelsDeclaration) ? null : LabelProvider.GetLabelPosition(value.LabelsDeclaration));
                // The cast relies on GetLabelPlacements having given a List; when no descriptor
                // has a matching Value, the previous placement selection stays.
                var descriptor = ((System.Collections.Generic.List<LabelPlacementDescriptor>)_placementBox.DataSource).FirstOrDefault(d => d.Value == placement);
                if (descriptor != null)
                    _placementBox.SelectedItem = descriptor;
                // Assigned only once every control is loaded, which makes StoreChoice write again.
                _layer = value;
            }
        }

        /// <summary>The label declaration for the choice made, or null with no layer or field.</summary>
        public string GetLabelDeclaration()
        {
            var field = _fieldBox.SelectedItem as string;
            // Without both a layer and a selected field no declaration can be built, so callers
            // get null.
            if (_layer == null || field == null)
                return null;
            return LabelProvider.GetLabelDeclaration(field, (_placementBox.SelectedItem as LabelPlacementDescriptor)?.Value, _labelFont, _labelColor);
        }

        private void StoreChoice()
        {
            if (_layer == null)
                return;
            _layer.LabelField = _fieldBox.SelectedItem as string;
            _layer.LabelPlacement = (_placementBox.SelectedItem as LabelPlacementDescriptor)?.Value;
            // A disabled control still records field and placement but leaves the existing
            // declaration untouched.
            if (Enabled)
                _layer.LabelsDeclaration = GetLabelDeclaration();
        }

        private void FontButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new FontDialog { Font = _labelFont })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The font is kept before StoreChoice so the rebuilt declaration carries it; a
                // cancelled dialog changes nothing.
                _labelFont = dialog.Font;
                StoreChoice();
            }
        }

        private void ColorButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = _labelColor })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                _labelColor = dialog.Color;
                StoreChoice();
            }
        }
    }
}
