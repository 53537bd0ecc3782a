using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public partial class ValuationToolAssetNameControl : ValuationToolControl
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.infoName = new System.Windows.Forms.Label();
            this.AssetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.AssetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // infoName
            // 
            this.infoName.AutoEllipsis = true;
            this.infoName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.AssetBindingSource, "Name", true));
            this.infoName.Location = new System.Drawing.Point(3, 6);
            this.infoName.Name = "infoName";
            this.infoName.Size = new System.Drawing.Size(320, 13);
            this.infoName.TabIndex = 0;
            this.infoName.Text = "label1";
            // 
            // AssetBindingSource
            // 
            this.AssetBindingSource.DataSource = typeof(Jallalin.ZalnoZa.Gui.ValuationTool.ValuationToolAsset);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // ValuationToolAssetNameControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.infoName);
            this.Name = "ValuationToolAssetNameControl";
            this.Size = new System.Drawing.Size(684, 26);
            ((System.ComponentModel.ISupportInitialize)(this.AssetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private ValuationToolAsset _asset;
        private Label infoName;
        private BindingSource AssetBindingSource;
        private ErrorProvider errorProvider1;

        /// <summary>
        /// The asset displayed by the control.
        /// </summary>
        public sealed override ValuationToolAsset Asset
        {
            get { return _asset; }
            set
            {
                if (_asset != value)
                {
                    if (_asset != null)
                    {
                        _asset.PropertyChanged -= AssetOnPropertyChanged;
                    }
                    _asset = value;
                    AssetBindingSource.DataSource = value;
                    AssetBindingSource.ResetBindings(false);
                    if (_asset != null)
                    {
                        _asset.PropertyChanged += AssetOnPropertyChanged;
                    }
                }
            }
        }

        public ValuationToolAssetNameControl()
        {
            InitializeComponent();
        }

        void AssetOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            OnPropertyChanged(propertyChangedEventArgs.PropertyName);
        }

        public override IList<string> ValidateEntity()
        {
            var errors = base.ValidateEntity();
            IsValid = errors.Count == 0;

            return errors;
        }
    }
}
