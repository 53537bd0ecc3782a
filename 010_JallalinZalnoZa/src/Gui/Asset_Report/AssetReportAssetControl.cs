using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    public partial class AssetReportAssetControl : UserControl
    {
        /// <summary>
        /// Flag indicating whether the assets linked to the report should be compared with the reference data
        /// </summary>
        public bool Include { get
            {
                // Backed directly by the checkbox, so user clicks and code share one state.
                return cbInclude.Checked;
            }
            set
            {
                cbInclude.Checked = value;
            }
        }

        public AssetReportAssetControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor taking report name and list of associated assets as arguments
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="assets"></param>
        public AssetReportAssetControl(string reportName, List<AssetReportAsset> assets): this()
        {
            infoReport.Text = reportName;
            string asset_string = "";
            // Builds "A; B; " and then drops the last two characters; e.g. assets A and B give "A;
            // B".
            foreach(var asset in assets)
            {
                asset_string += String.Format("{0}; ", asset.Name);
            }
            asset_string = asset_string.Substring(0, asset_string.Length - 2);
            infoAsset.Text = asset_string;
            // Reports listed with their assets start included.
            cbInclude.Checked = true;
        }

        /// <summary>
        /// Constructor taking just the asset name (not generated) as a single parameter
        /// </summary>
        /// <param name="assetName"></param>
        public AssetReportAssetControl(string assetName) : this()
        {
            infoReport.Text = "Not available";
            infoAsset.Text = assetName;
            // The whole control is disabled, so the user cannot change Include, which keeps the
            // checkbox default of unchecked.
            this.Enabled = false;
        }
    }
}
