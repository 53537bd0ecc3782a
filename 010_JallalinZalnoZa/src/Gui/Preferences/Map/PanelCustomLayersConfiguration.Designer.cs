using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Preferences.Map
{
    partial class PanelCustomLayersConfiguration
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null; 

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableCustomLayers = new System.Windows.Forms.TableLayoutPanel();
            this.grbCustomLayers = new System.Windows.Forms.GroupBox();
            this.btnRemoveLayer = new System.Windows.Forms.Button();
            this.btnAddCustomLayer = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.dataGridViewCustomLayers = new System.Windows.Forms.DataGridView();
            this.LayerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grbCustomLayerSettings = new System.Windows.Forms.GroupBox();
            this.cbLabelEnabled = new System.Windows.Forms.CheckBox();
            this.lblCustomLayerName = new System.Windows.Forms.Label();
            this.grbSymbology = new System.Windows.Forms.GroupBox();
            this.pnlSymbologyPlaceholder = new System.Windows.Forms.Panel();
            this.tbCustomLayerName = new System.Windows.Forms.TextBox();
            this.btnLoadCustomLayer = new System.Windows.Forms.Button();
            this.lblCustomLayerSource = new System.Windows.Forms.Label();
            this.tbCustomLayerPath = new System.Windows.Forms.TextBox();
            this.gbLayerLabels = new System.Windows.Forms.GroupBox();
            this.dataGridViewLayerFields = new System.Windows.Forms.DataGridView();
            this.FieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbLabelDeclaration = new System.Windows.Forms.GroupBox();
            this.LayerLabelControl = new Gui.Controls.LayerLabelControl();
            this.tableCustomLayers.SuspendLayout();
            this.grbCustomLayers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomLayers)).BeginInit();
            this.grbCustomLayerSettings.SuspendLayout();
            this.grbSymbology.SuspendLayout();
            this.gbLayerLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayerFields)).BeginInit();
            this.gbLabelDeclaration.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableCustomLayers
            // 
            this.tableCustomLayers.ColumnCount = 2;
            this.tableCustomLayers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.tableCustomLayers.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableCustomLayers.Controls.Add(this.grbCustomLayers, 0, 0);
            this.tableCustomLayers.Controls.Add(this.grbCustomLayerSettings, 0, 1);
            this.tableCustomLayers.Controls.Add(this.gbLayerLabels, 1, 1);
            this.tableCustomLayers.Controls.Add(this.gbLabelDeclaration, 0, 2);
            this.tableCustomLayers.Location = new System.Drawing.Point(0, 0);
            this.tableCustomLayers.Name = "tableCustomLayers";
            this.tableCustomLayers.RowCount = 3;
            this.tableCustomLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 227F));
            this.tableCustomLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 352F));
            this.tableCustomLayers.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.tableCustomLayers.Size = new System.Drawing.Size(410, 809);
            this.tableCustomLayers.TabIndex = 0;
            // 
            // grbCustomLayers
            // 
            this.grbCustomLayers.Controls.Add(this.btnRemoveLayer);
            this.grbCustomLayers.Controls.Add(this.btnAddCustomLayer);
            this.grbCustomLayers.Controls.Add(this.btnDown);
            this.grbCustomLayers.Controls.Add(this.btnUp);
            this.grbCustomLayers.Controls.Add(this.dataGridViewCustomLayers);
            this.grbCustomLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbCustomLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbCustomLayers.Location = new System.Drawing.Point(3, 3);
            this.grbCustomLayers.Name = "grbCustomLayers";
            this.grbCustomLayers.Size = new System.Drawing.Size(394, 221);
            this.grbCustomLayers.TabIndex = 0;
            this.grbCustomLayers.TabStop = false;
            this.grbCustomLayers.Text = "Custom layers";
            // 
            // btnRemoveLayer
            // 
            this.btnRemoveLayer.Location = new System.Drawing.Point(97, 17);
            this.btnRemoveLayer.Name = "btnRemoveLayer";
            this.btnRemoveLayer.Size = new System.Drawing.Size(89, 23);
            this.btnRemoveLayer.TabIndex = 4;
            this.btnRemoveLayer.Text = "Remove layer";
            this.btnRemoveLayer.UseVisualStyleBackColor = true;
            this.btnRemoveLayer.Click += new System.EventHandler(this.btnRemoveLayer_Click);
            // 
            // btnAddCustomLayer
            // 
            this.btnAddCustomLayer.Location = new System.Drawing.Point(7, 17);
            this.btnAddCustomLayer.Name = "btnAddCustomLayer";
            this.btnAddCustomLayer.Size = new System.Drawing.Size(89, 23);
            this.btnAddCustomLayer.TabIndex = 3;
            this.btnAddCustomLayer.Text = "Add layer";
            this.btnAddCustomLayer.UseVisualStyleBackColor = true;
            this.btnAddCustomLayer.Click += new System.EventHandler(this.btnAddCustomLayer_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(295, 67);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(45, 23);
            this.btnDown.TabIndex = 2;
            this.btnDown.Text = "Down";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(295, 44);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(45, 23);
            this.btnUp.TabIndex = 1;
            this.btnUp.Text = "Up";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // dataGridViewCustomLayers
            // 
            this.dataGridViewCustomLayers.AllowUserToAddRows = false;
            this.dataGridViewCustomLayers.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewCustomLayers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCustomLayers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LayerColumn});
            this.dataGridViewCustomLayers.Location = new System.Drawing.Point(6, 44);
            this.dataGridViewCustomLayers.Name = "dataGridViewCustomLayers";
            this.dataGridViewCustomLayers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCustomLayers.Size = new System.Drawing.Size(285, 160);
            this.dataGridViewCustomLayers.TabIndex = 0;
            // 
            // LayerColumn
            // 
            this.LayerColumn.DataPropertyName = "Name";
            this.LayerColumn.HeaderText = "Layer name";
            this.LayerColumn.Name = "LayerColumn";
            this.LayerColumn.Width = 230;
            // 
            // grbCustomLayerSettings
            // 
            this.grbCustomLayerSettings.Controls.Add(this.cbLabelEnabled);
            this.grbCustomLayerSettings.Controls.Add(this.lblCustomLayerName);
            this.grbCustomLayerSettings.Controls.Add(this.grbSymbology);
            this.grbCustomLayerSettings.Controls.Add(this.tbCustomLayerName);
            this.grbCustomLayerSettings.Controls.Add(this.btnLoadCustomLayer);
            this.grbCustomLayerSettings.Controls.Add(this.lblCustomLayerSource);
            this.grbCustomLayerSettings.Controls.Add(this.tbCustomLayerPath);
            this.grbCustomLayerSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbCustomLayerSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grbCustomLayerSettings.Location = new System.Drawing.Point(3, 230);
            this.grbCustomLayerSettings.Name = "grbCustomLayerSettings";
            this.grbCustomLayerSettings.Size = new System.Drawing.Size(394, 346);
            this.grbCustomLayerSettings.TabIndex = 1;
            this.grbCustomLayerSettings.TabStop = false;
            this.grbCustomLayerSettings.Text = "Layer settings";
            // 
            // cbLabelEnabled
            // 
            this.cbLabelEnabled.AutoSize = true;
            this.cbLabelEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbLabelEnabled.Location = new System.Drawing.Point(297, 107);
            this.cbLabelEnabled.Name = "cbLabelEnabled";
            this.cbLabelEnabled.Size = new System.Drawing.Size(88, 17);
            this.cbLabelEnabled.TabIndex = 17;
            this.cbLabelEnabled.Text = "Enable Label";
            this.cbLabelEnabled.UseVisualStyleBackColor = true;
            this.cbLabelEnabled.Visible = false;
            this.cbLabelEnabled.CheckedChanged += new System.EventHandler(this.cbLabelEnabled_CheckedChanged);
            // 
            // lblCustomLayerName
            // 
            this.lblCustomLayerName.AutoSize = true;
            this.lblCustomLayerName.Location = new System.Drawing.Point(6, 19);
            this.lblCustomLayerName.Name = "lblCustomLayerName";
            this.lblCustomLayerName.Size = new System.Drawing.Size(38, 13);
            this.lblCustomLayerName.TabIndex = 16;
            this.lblCustomLayerName.Text = "Name:";
            // 
            // grbSymbology
            // 
            this.grbSymbology.Controls.Add(this.pnlSymbologyPlaceholder);
            this.grbSymbology.Location = new System.Drawing.Point(7, 102);
            this.grbSymbology.Margin = new System.Windows.Forms.Padding(2);
            this.grbSymbology.Name = "grbSymbology";
            this.grbSymbology.Padding = new System.Windows.Forms.Padding(2);
            this.grbSymbology.Size = new System.Drawing.Size(381, 237);
            this.grbSymbology.TabIndex = 2;
            this.grbSymbology.TabStop = false;
            this.grbSymbology.Text = "Symbology";
            // 
            // pnlSymbologyPlaceholder
            // 
            this.pnlSymbologyPlaceholder.BackColor = System.Drawing.Color.Transparent;
            this.pnlSymbologyPlaceholder.Location = new System.Drawing.Point(2, 15);
            this.pnlSymbologyPlaceholder.Margin = new System.Windows.Forms.Padding(2);
            this.pnlSymbologyPlaceholder.Name = "pnlSymbologyPlaceholder";
            this.pnlSymbologyPlaceholder.Size = new System.Drawing.Size(375, 216);
            this.pnlSymbologyPlaceholder.TabIndex = 0;
            // 
            // tbCustomLayerName
            // 
            this.tbCustomLayerName.Enabled = false;
            this.tbCustomLayerName.Location = new System.Drawing.Point(6, 35);
            this.tbCustomLayerName.Name = "tbCustomLayerName";
            this.tbCustomLayerName.Size = new System.Drawing.Size(382, 20);
            this.tbCustomLayerName.TabIndex = 15;
            this.tbCustomLayerName.TextChanged += new System.EventHandler(this.tbCustomLayerName_TextChanged);
            // 
            // btnLoadCustomLayer
            // 
            this.btnLoadCustomLayer.Enabled = false;
            this.btnLoadCustomLayer.Location = new System.Drawing.Point(7, 102);
            this.btnLoadCustomLayer.Name = "btnLoadCustomLayer";
            this.btnLoadCustomLayer.Size = new System.Drawing.Size(75, 23);
            this.btnLoadCustomLayer.TabIndex = 2;
            this.btnLoadCustomLayer.Text = "Browse";
            this.btnLoadCustomLayer.UseVisualStyleBackColor = true;
            this.btnLoadCustomLayer.Visible = false;
            this.btnLoadCustomLayer.Click += new System.EventHandler(this.btnLoadCustomLayer_Click);
            // 
            // lblCustomLayerSource
            // 
            this.lblCustomLayerSource.AutoSize = true;
            this.lblCustomLayerSource.Location = new System.Drawing.Point(7, 60);
            this.lblCustomLayerSource.Name = "lblCustomLayerSource";
            this.lblCustomLayerSource.Size = new System.Drawing.Size(80, 13);
            this.lblCustomLayerSource.TabIndex = 1;
            this.lblCustomLayerSource.Text = "Layer file path:";
            // 
            // tbCustomLayerPath
            // 
            this.tbCustomLayerPath.Location = new System.Drawing.Point(7, 76);
            this.tbCustomLayerPath.Name = "tbCustomLayerPath";
            this.tbCustomLayerPath.ReadOnly = true;
            this.tbCustomLayerPath.Size = new System.Drawing.Size(381, 20);
            this.tbCustomLayerPath.TabIndex = 0;
            // 
            // gbLayerLabels
            // 
            this.gbLayerLabels.Controls.Add(this.dataGridViewLayerFields);
            this.gbLayerLabels.Location = new System.Drawing.Point(403, 230);
            this.gbLayerLabels.Name = "gbLayerLabels";
            this.gbLayerLabels.Size = new System.Drawing.Size(1, 339);
            this.gbLayerLabels.TabIndex = 15;
            this.gbLayerLabels.TabStop = false;
            this.gbLayerLabels.Text = "Popup Fields";
            this.gbLayerLabels.Visible = false;
            // 
            // dataGridViewLayerFields
            // 
            this.dataGridViewLayerFields.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewLayerFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLayerFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FieldName});
            this.dataGridViewLayerFields.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewLayerFields.Name = "dataGridViewLayerFields";
            this.dataGridViewLayerFields.RowHeadersVisible = false;
            this.dataGridViewLayerFields.Size = new System.Drawing.Size(387, 314);
            this.dataGridViewLayerFields.TabIndex = 0;
            this.dataGridViewLayerFields.SelectionChanged += new System.EventHandler(this.dataGridViewLayerLabels_SelectionChanged);
            // 
            // FieldName
            // 
            this.FieldName.DataPropertyName = "Name";
            this.FieldName.Frozen = true;
            this.FieldName.HeaderText = "Field Name";
            this.FieldName.Name = "FieldName";
            this.FieldName.ReadOnly = true;
            // 
            // gbLabelDeclaration
            // 
            this.gbLabelDeclaration.Controls.Add(this.LayerLabelControl);
            this.gbLabelDeclaration.Location = new System.Drawing.Point(3, 582);
            this.gbLabelDeclaration.Name = "gbLabelDeclaration";
            this.gbLabelDeclaration.Size = new System.Drawing.Size(394, 221);
            this.gbLabelDeclaration.TabIndex = 14;
            this.gbLabelDeclaration.TabStop = false;
            this.gbLabelDeclaration.Text = "Label declaration";
            // 
            // LayerLabelControl
            // 
            this.LayerLabelControl.Layer = null;
            this.LayerLabelControl.Location = new System.Drawing.Point(6, 19);
            this.LayerLabelControl.Name = "LayerLabelControl";
            this.LayerLabelControl.Size = new System.Drawing.Size(380, 185);
            this.LayerLabelControl.TabIndex = 0;
            // 
            // PanelCustomLayersConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.tableCustomLayers);
            this.Name = "PanelCustomLayersConfiguration";
            this.Size = new System.Drawing.Size(410, 809);
            this.tableCustomLayers.ResumeLayout(false);
            this.grbCustomLayers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomLayers)).EndInit();
            this.grbCustomLayerSettings.ResumeLayout(false);
            this.grbCustomLayerSettings.PerformLayout();
            this.grbSymbology.ResumeLayout(false);
            this.gbLayerLabels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayerFields)).EndInit();
            this.gbLabelDeclaration.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableCustomLayers;
        private System.Windows.Forms.GroupBox grbCustomLayers;
        private System.Windows.Forms.GroupBox grbCustomLayerSettings;
        private System.Windows.Forms.TextBox tbCustomLayerPath;
        private System.Windows.Forms.Label lblCustomLayerSource;
        private System.Windows.Forms.Button btnLoadCustomLayer;
        private System.Windows.Forms.GroupBox gbLabelDeclaration;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.DataGridView dataGridViewCustomLayers;
        private System.Windows.Forms.DataGridViewTextBoxColumn LayerColumn;
        private System.Windows.Forms.Button btnRemoveLayer;
        private System.Windows.Forms.Button btnAddCustomLayer;
        private System.Windows.Forms.Label lblCustomLayerName;
        private System.Windows.Forms.TextBox tbCustomLayerName;
        private System.Windows.Forms.GroupBox grbSymbology;
        private System.Windows.Forms.Panel pnlSymbologyPlaceholder;
        private Controls.LayerLabelControl LayerLabelControl;
        private System.Windows.Forms.CheckBox cbLabelEnabled;
        private System.Windows.Forms.GroupBox gbLayerLabels;
        private System.Windows.Forms.DataGridView dataGridViewLayerFields;
        private System.Windows.Forms.DataGridViewTextBoxColumn FieldName;
    }
}
