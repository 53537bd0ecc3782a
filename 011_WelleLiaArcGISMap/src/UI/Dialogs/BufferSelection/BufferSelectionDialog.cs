/*
 * Collects a buffer request in a WinForms dialog. The constructor fills the drop-down with the
 * given operational layers that are not buffers and preselects the layer passed in. Ok turns the
 * chosen layer, the name box and the distance box into a BufferSettings and closes with OK. Cancel
 * closes with Cancel. BufferSettings stays null unless Ok gets past its layer check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WelleLia.ArcGISMap.Enums;
using WelleLia.ArcGISMap.Models;
using WelleLia.CubeBrowser.Data.Configuration.BufferLayers;
using WelleLia.CubeBrowser.Data.Map;

namespace WelleLia.ArcGISMap.UI.Dialogs.BufferSelection
{
    /// <summary>
    /// Asks for a buffer around a layer's features: the layer, the buffer layer's name and its
    /// distance. Ok leaves the new buffer in <see cref="BufferSettings"/>.
    /// </summary>
    public class BufferSelectionDialog : Form
    {
        private IContainer components;
        private Label lblLayer;
        private ComboBox cbLayers;
        private Label lblName;
        private TextBox txtName;
        private Label lblDistance;
        private NumericUpDown numDistance;
        private Label lblMetricSymbol;
        private Button btnOk;
        private Button btnCancel;

        /// <summary>
        /// Offers the operational layers (not folders or other buffers); the layer the dialog was
        /// opened from, if any, is chosen.
        /// </summary>
        public BufferSelectionDialog(IEnumerable<OperationalLayer> layers, OperationalLayer selectedLayer, EMeasurementSystem measurementSystem)
        {
            // Must run first, because it creates the combo box and labels used below.
            InitializeComponent();
            foreach (var layer in layers.Where(layer => layer.Type == ELayerType.Operational && !(layer is BufferOperationalLayer)))
            {
                cbLayers.Items.Add(new LayerListItem(layer.Name, layer.Id));
                // Matches by reference. If selectedLayer is null or filtered out, nothing is
                // selected.
                if (layer == selectedLayer)
                    cbLayers.SelectedIndex = cbLayers.Items.Count - 1;
            }
            // The label only names the unit; the number entered is stored unchanged in
            // BufferDistance.
            lblMetricSymbol.Text = measurementSystem == EMeasurementSystem.Metric ? "km" : "mi";
        }

        public BufferSettings BufferSettings { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With no layer chosen, Ok does nothing and the dialog stays open.
            if (!(cbLayers.SelectedItem is LayerListItem layer))
                return;
            // The Guid keys the buffer, and Id is that Guid's int hash code.
            var bufferId = Guid.NewGuid();
            // An empty name falls back to the layer's text, e.g. "Wells" gives "Buffer Wells".
            BufferSettings = new BufferSettings
            {
                Id = bufferId.GetHashCode(),
                LayerId = layer.Value,
                BufferId = bufferId,
                BufferLayerName = txtName.Text.Length > 0 ? txtName.Text : "Buffer " + layer.Text,
                BufferDistance = (double)numDistance.Value,
                BufferColor = Color.Orange,
                OutlineColor = Color.DarkOrange,
                OutlineWidth = 1
            };
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The distance box accepts 0 to 40000 with one decimal and starts at 10. Enter triggers Ok
        /// and Esc triggers Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLayer = new Label();
            this.cbLayers = new ComboBox();
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.lblDistance = new Label();
            this.numDistance = new NumericUpDown();
            this.lblMetricSymbol = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)this.numDistance).BeginInit();
            this.SuspendLayout();
            // 
            // lblLayer
            // 
            this.lblLayer.AutoSize = true;
            this.lblLayer.Location = new Point(12, 12);
            this.lblLayer.Name = "lblLayer";
            this.lblLayer.Text = "Buffer around layer:";
            // 
            // cbLayers
            // 
            this.cbLayers.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbLayers.DisplayMember = "Text";
            this.cbLayers.Location = new Point(12, 30);
            this.cbLayers.Name = "cbLayers";
            this.cbLayers.Size = new Size(210, 21);
            this.cbLayers.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(12, 60);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Buffer layer name:";
            // 
            // txtName
            // 
            this.txtName.Location = new Point(12, 78);
            this.txtName.Name = "txtName";
            this.txtName.Size = new Size(210, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblDistance
            // 
            this.lblDistance.AutoSize = true;
            this.lblDistance.Location = new Point(12, 108);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Text = "Buffer distance:";
            // 
            // numDistance
            // 
            this.numDistance.DecimalPlaces = 1;
            this.numDistance.Location = new Point(12, 126);
            this.numDistance.Maximum = new decimal(new int[] { 40000, 0, 0, 0 });
            this.numDistance.Name = "numDistance";
            this.numDistance.Size = new Size(120, 20);
            this.numDistance.TabIndex = 2;
            this.numDistance.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lblMetricSymbol
            // 
            this.lblMetricSymbol.AutoSize = true;
            this.lblMetricSymbol.Location = new Point(138, 128);
            this.lblMetricSymbol.Name = "lblMetricSymbol";
            this.lblMetricSymbol.Text = "km";
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(36, 160);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(90, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(132, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // BufferSelectionDialog
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(234, 195);
            this.Controls.Add(this.lblLayer);
            this.Controls.Add(this.cbLayers);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.numDistance);
            this.Controls.Add(this.lblMetricSymbol);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BufferSelectionDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Buffer selection";
            ((ISupportInitialize)this.numDistance).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
