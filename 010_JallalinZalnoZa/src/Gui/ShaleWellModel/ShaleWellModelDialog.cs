/*
 * Collects PDP, PUD type curve and drilling-history parameters from the dialog's controls, adds
 * member filters taken from the active tab, and passes them to ShaleWellModelGenerator. Clicking
 * Create builds the filter dictionary, packs everything into a ShaleWellInputViewModel and awaits
 * generation. Status text goes to lblStatus, and the dialog's one cancellation token is shared
 * with the Cancel button. The generator's Finished event closes the form, and its Cancelled event
 * re-enables Create. Both handlers move onto the UI thread through Invoke when they are raised
 * from another thread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.CbScript;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Datastructure.License;
using WelleLia.CoreApiClient;
using System.Collections.Generic;
using WelleLia.CoreApiClient.Models;

namespace Jallalin.ZalnoZa.Gui.ShaleWellModel
{
    public partial class ShaleWellModelDialog : Form
    {
        private readonly ShaleWellModelGenerator _shaleWellModelGenerator;
        /// <summary>
        /// One source serves the whole dialog. Cancel signals it and closes the form, and the catch
        /// in btnCreate_Click reads it to decide whether to show an error.
        /// </summary>
        private readonly CancellationTokenSource _cancelationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// This product id is passed both to the license check and to the product lookup that
        /// supplies the help link.
        /// </summary>
        private const int SHALE_WELLCUBE_FORECAST = 58;

        public ShaleWellModelDialog()
        {
            InitializeComponent();

            _shaleWellModelGenerator = new ShaleWellModelGenerator();
            _shaleWellModelGenerator.Finished += _shaleWellModelGenerator_Finished;
            _shaleWellModelGenerator.Cancelled += _shaleWellModelGenerator_Cancelled;
        }

        public static bool IsValid => false;

        public static bool HasForecastAccess => UserLicense.Instance.HasAccess(SHALE_WELLCUBE_FORECAST);

        public static void OpenReadme()
        {
            System.Diagnostics.Process.Start(CoreApiServiceConsumer.Instance.GetProduct(SHALE_WELLCUBE_FORECAST).HelpCenterLink);
        }

        private void btnReadMe_Click(object sender, EventArgs e)
        {
            OpenReadme();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _cancelationTokenSource.Cancel();
            Close();
        }

        /// <summary>
        /// The method is async void, so every exception is caught here; one left uncaught would go
        /// to the UI thread's unhandled-exception path.
        /// </summary>
        private async void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                
                lblStatus.Text = "Generating document...";

                CubeBrowserScript.ScriptFromTab(TabPanel.MainInstance.ActiveTab);
                var filters = TabPanel.MainInstance.ActiveTab.Manager;
                var cols = filters.Cols;
                var rows = filters.Rows;
                var slices = filters.Filters;
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                
                // A split is added only when some of its members are excluded. For example, 3 of 5
                // members included gives an entry listing those 3 names, while a fully included
                // split adds nothing. A name repeated across columns, rows or slices makes
                // Dictionary.Add throw, and that ends in the catch below.
                foreach (Datastructure.SplitItem col in cols)
                {
                    if (col.IncludedMembersCount != col.Members.Count)
                    {
                        dictionary.Add(col.Name, col.IncludedMembers.Select(x=>x.Name).ToList());
                    }
                }
                
                foreach (Datastructure.SplitItem row in rows)
                {
                    if (row.IncludedMembersCount != row.Members.Count)
                    {
                        dictionary.Add(row.Name, row.IncludedMembers.Select(x=>x.Name).ToList());
                    }
                }
                
                foreach (Datastructure.SplitItem slice in slices)
                {
                    if (slice.IncludedMembersCount != slice.Members.Count)
                    {
                        dictionary.Add(slice.Name, slice.IncludedMembers.Select(x=>x.Name).ToList());
                    }
                }

                // The casts drop decimals, and the NumericUpDown limits keep years in 1–5000 and
                // month counts in 0–1000.
                var input = new ShaleWellInputViewModel
                {
                    PdpTimeLineFromWellLevel = (int) numPdpYearFrom.Value,
                    PdpTimeLineToWellLevel = (int) numPdpYearTo.Value,
                    PdpHistoryCutOffMonth = dtpHistoryMonth.Value,
                    PdpLastForecastYear = (int) numPdpLastForecastYear.Value,
                    PudVintageFrom = dtpPopVintagesFrom.Value,
                    PudVintageTo = dtpPopVintagesTo.Value,
                    PudMinReportedProdMnths = (int) numMinProdMonths.Value,
                    PudWellLevelAggMonths = (int) numMonthsForWellAggregation.Value,
                    HistoryCutOffMonths = dtpdrillingHistoryCutOffMonth.Value,
                    Filters = dictionary
                };

                // Create stays disabled during the run so it cannot be started twice; only
                // cancelSafe enables it again.
                btnCreate.Enabled = false;
                await _shaleWellModelGenerator.Create(input, new Progress(lblStatus), _cancelationTokenSource.Token);

            }
            catch (Exception exception)
            {
                // After Cancel the form is already closing, so a failure caused by the cancelled
                // token is not reported.
                if (!_cancelationTokenSource.IsCancellationRequested)
                    MessageBox.Show(@"error: " + exception.Message);
            }
        }

        private class Progress : IProgress<CoreAPIQueue>
        {
            private readonly Label _progressLabel;
            public Progress(Label progressLabel)
            {
                _progressLabel = progressLabel;
            }

            /// <summary>
            /// This writes to the label directly with no Invoke, unlike the Finished and Cancelled
            /// handlers.
            /// </summary>
            public void Report(CoreAPIQueue value)
            {
                _progressLabel.Text = $"Status: {value.Message}\nProgress: {value.Progress}%";
            }
        }

        private void _shaleWellModelGenerator_Finished()
        {
            if (InvokeRequired)
            {
                // The return stops Close from also running on the calling thread.
                Invoke(new MethodInvoker(Close));
                return;
            }
            Close();
        }

        private void _shaleWellModelGenerator_Cancelled(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(cancelSafe));
                return;
            }
            cancelSafe();
        }

        /// <summary>
        /// This resets the UI after a cancelled run so Create can be pressed again.
        /// </summary>
        private void cancelSafe()
        {
            lblStatus.Text = @"Cancelled...";
            btnCreate.Enabled = true;
        }
    }
}
