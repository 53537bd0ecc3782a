/*
 * Base user control for one valuation tool asset: it holds the asset, raises PropertyChanged for
 * its own state, and checks the asset's short name. Subclasses override Asset and use the error
 * count from ValidateEntity to set IsValid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WelleLia.CubeBrowser.Annotations;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    public partial class ValuationToolControl : UserControl, INotifyPropertyChanged
    {
        public virtual ValuationToolAsset Asset { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;

        private bool _isValid;
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged with "IsValid" only when the value actually changes, so repeated
        /// validations with the same outcome raise no event.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                if (_isValid != value)
                {
                    _isValid = value;
                    OnPropertyChanged("IsValid");
                }
            }
        }

        public ValuationToolControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns every problem found, so a 40-character name containing "?" yields two messages;
        /// an empty list means the name passed. Asset must be set before this is called.
        /// </summary>
        public virtual IList<string> ValidateEntity()
        {
            IList<string> errors = new List<string>();
            if (Asset.ShortName.Length > 31)
            {
                errors.Add("Name is too long.");
            }
            // The character class matches any of / \ : * ? < > | and the double quote.
            if (Regex.IsMatch(Asset.ShortName, @"[\/\\:*?<>|" + "\"]"))
            {
                errors.Add("Illegal characters in the name.");
            }
            return errors;
        }
    }
}
