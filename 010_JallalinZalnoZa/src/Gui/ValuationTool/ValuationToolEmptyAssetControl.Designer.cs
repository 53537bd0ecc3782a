namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    partial class ValuationToolEmptyAssetControl
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Clean up any resources being used.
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
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AssetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.txtEmptyAssetShortName = new System.Windows.Forms.TextBox();
            this.cbLifecycle = new System.Windows.Forms.ComboBox();
            this.LifecycleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.cbTaxUnit = new System.Windows.Forms.ComboBox();
            this.TaxUnitBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.CountryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cbCountry = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.AssetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LifecycleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaxUnitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // AssetBindingSource
            // 
            this.AssetBindingSource.DataSource = typeof(ValuationToolAsset);
            // 
            // txtEmptyAssetShortName
            // 
            this.txtEmptyAssetShortName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.AssetBindingSource, "ShortName", true));
            this.txtEmptyAssetShortName.Location = new System.Drawing.Point(4, 3);
            this.txtEmptyAssetShortName.Name = "txtEmptyAssetShortName";
            this.txtEmptyAssetShortName.Size = new System.Drawing.Size(178, 20);
            this.txtEmptyAssetShortName.TabIndex = 1;
            this.txtEmptyAssetShortName.Validating += new System.ComponentModel.CancelEventHandler(this.txtAssetShortName_Validating);
            // 
            // cbLifecycle
            // 
            this.cbLifecycle.DataSource = this.LifecycleBindingSource;
            this.cbLifecycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLifecycle.FormattingEnabled = true;
            this.cbLifecycle.Location = new System.Drawing.Point(352, 3);
            this.cbLifecycle.Name = "cbLifecycle";
            this.cbLifecycle.Size = new System.Drawing.Size(153, 21);
            this.cbLifecycle.TabIndex = 2;
            // 
            // cbTaxUnit
            // 
            this.cbTaxUnit.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.AssetBindingSource, "TaxUnitName", true));
            this.cbTaxUnit.DataSource = this.TaxUnitBindingSource;
            this.cbTaxUnit.DisplayMember = "Name";
            this.cbTaxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTaxUnit.FormattingEnabled = true;
            this.cbTaxUnit.Location = new System.Drawing.Point(518, 3);
            this.cbTaxUnit.Name = "cbTaxUnit";
            this.cbTaxUnit.Size = new System.Drawing.Size(152, 21);
            this.cbTaxUnit.TabIndex = 3;
            this.cbTaxUnit.ValueMember = "ID";
            // 
            // TaxUnitBindingSource
            // 
            this.TaxUnitBindingSource.AllowNew = false;
            this.TaxUnitBindingSource.DataSource = typeof(ValuationToolTaxUnit);
            // 
            // CountryBindingSource
            // 
            this.CountryBindingSource.DataSource = typeof(ValuationToolCountry);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // cbCountry
            // 
            this.cbCountry.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.AssetBindingSource, "CountryName", true));
            this.cbCountry.DataSource = this.CountryBindingSource;
            this.cbCountry.DisplayMember = "Name";
            this.cbCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Location = new System.Drawing.Point(188, 3);
            this.cbCountry.Name = "cbCountry";
            this.cbCountry.Size = new System.Drawing.Size(151, 21);
            this.cbCountry.TabIndex = 4;
            this.cbCountry.ValueMember = "ID";
            // 
            // ValuationToolEmptyAssetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbCountry);
            this.Controls.Add(this.cbTaxUnit);
            this.Controls.Add(this.cbLifecycle);
            this.Controls.Add(this.txtEmptyAssetShortName);
            this.Name = "ValuationToolEmptyAssetControl";
            this.Size = new System.Drawing.Size(684, 26);
            ((System.ComponentModel.ISupportInitialize)(this.AssetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LifecycleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaxUnitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtEmptyAssetShortName;
        private System.Windows.Forms.ComboBox cbLifecycle;
        private System.Windows.Forms.ComboBox cbTaxUnit;
        private System.Windows.Forms.BindingSource LifecycleBindingSource;
        private System.Windows.Forms.BindingSource CountryBindingSource;
        private System.Windows.Forms.BindingSource AssetBindingSource;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ComboBox cbCountry;
        private System.Windows.Forms.BindingSource TaxUnitBindingSource;
    }
}
