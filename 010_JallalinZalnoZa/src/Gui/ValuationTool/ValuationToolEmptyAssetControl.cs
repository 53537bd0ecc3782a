/*
 * Edits one new asset row: a short name box and country, lifecycle and tax unit lists, bound
 * through binding sources. Setting Asset rebinds the row and moves the PropertyChanged
 * subscription to the new asset. Changes are passed on through OnPropertyChanged, and Duplicate
 * turns the name red. The list setters bind their data and hook selection changes to
 * ValidateEntity. ValidateEntity adds country and lifecycle checks to the base errors, shows them
 * through the error provider and sets IsValid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public partial class ValuationToolEmptyAssetControl : ValuationToolControl
    {
        private ValuationToolAsset _asset;

        /// <summary>
        ///     The asset being displayed and edited
        /// </summary>
        public sealed override ValuationToolAsset Asset
        {
            get { return _asset; }
            set
            {
                // Skipping the same reference avoids a second subscription and a needless rebind.
                // The old asset is unhooked first so its changes stop reaching this row.
                if (!ReferenceEquals(_asset, value))
                {
                    if (_asset != null)
                        _asset.PropertyChanged -= AssetOnPropertyChanged;

                    _asset = value;
                    AssetBindingSource.DataSource = value;
                    AssetBindingSource.ResetBindings(false);

                    if (_asset != null)
                        _asset.PropertyChanged += AssetOnPropertyChanged;
                }
            }
        }

        public string SelectedLifecycle
        {
            // The combo has no ValueMember, so SelectedValue is the string item itself.
            get { return cbLifecycle.SelectedIndex > -1 ? cbLifecycle.SelectedValue.ToString() : null; }
        }

        public ValuationToolCountry SelectedCountry
        {
            // The combo's DataSource is this binding source, so its index matches the binding
            // source position.
            get { return cbCountry.SelectedIndex > -1 ? CountryBindingSource[cbCountry.SelectedIndex] as ValuationToolCountry : null; }
        }

        public ValuationToolTaxUnit SelectedTaxUnit
        {
            get
            {
                return cbTaxUnit.SelectedIndex > -1
                    ? TaxUnitBindingSource[cbTaxUnit.SelectedIndex] as ValuationToolTaxUnit : null;
            }
        }

        public IList<string> Lifecycles
        {
            set
            {
                LifecycleBindingSource.DataSource = value;
                LifecycleBindingSource.ResetBindings(false);
                // The handler is attached after binding, so the first bind does not start
                // validation.
                cbLifecycle.SelectedValueChanged += cbLifecycle_SelectedValueChanged;
            }
        }

        public IList<ValuationToolCountry> Countries
        {
            set
            {
                CountryBindingSource.DataSource = value;
                CountryBindingSource.ResetBindings(false);
                cbCountry.SelectedValueChanged += cbCountry_SelectedValueChanged;
            }
        }

        public IList<ValuationToolTaxUnit> TaxUnits
        {
            set
            {
                TaxUnitBindingSource.DataSource = value;
                TaxUnitBindingSource.ResetBindings(false);
                cbTaxUnit.SelectedValueChanged += cbTaxUnit_SelectedValueChanged;
            }
        }

        public ValuationToolEmptyAssetControl()
        {
            InitializeComponent();
        }

        private void AssetOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals("Duplicate"))
            {
                txtEmptyAssetShortName.ForeColor = (Asset.Duplicate) ? Color.Red : DefaultForeColor;
            }

            OnPropertyChanged(propertyChangedEventArgs.PropertyName);
        }

        private void txtAssetShortName_Validating(object sender, CancelEventArgs e)
        {
            // Text is written back only when it differs. Cancel then keeps focus in the box while
            // any error remains, even a missing country or lifecycle.
            if (!Asset.ShortName.Equals(txtEmptyAssetShortName.Text))
            {
                Asset.ShortName = txtEmptyAssetShortName.Text;
                var errors = ValidateEntity();
                e.Cancel = errors.Count > 0;
            }
        }

        public override IList<string> ValidateEntity()
        {
            var errors = base.ValidateEntity();
            // This text holds only the base errors, since the country and lifecycle errors are
            // added later. An empty string clears the icon.
            errorProvider1.SetError(txtEmptyAssetShortName, String.Join(",", errors.ToArray()));

            var lifecycleError = String.Empty;
            // A country with Id 0 or less counts as no selection.
            if ((SelectedCountry == null) || (SelectedCountry.Id <= 0))
            {
               lifecycleError = "No country selected.";
                errors.Add(lifecycleError);
            }

            // Passing the empty string clears this icon when a country is chosen.
            errorProvider1.SetError(cbCountry, lifecycleError);

            lifecycleError = String.Empty;
            // The "<Lifecycle>" entry counts as no selection.
            if ((SelectedLifecycle == null) || (SelectedLifecycle.Equals("<Lifecycle>")))
            {
                lifecycleError = "No lifecycle selected.";
                errors.Add(lifecycleError);
            }

            errorProvider1.SetError(cbLifecycle, lifecycleError);

            // Tax unit is never checked here, though changing it runs validation.
            IsValid = errors.Count == 0;
            return errors;
        }

        private void cbLifecycle_SelectedValueChanged(object sender, EventArgs e)
        {
            ValidateEntity();
        }

        private void cbCountry_SelectedValueChanged(object sender, EventArgs e)
        {
            ValidateEntity();
        }

        private void cbTaxUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            ValidateEntity();
        }
    }
}
