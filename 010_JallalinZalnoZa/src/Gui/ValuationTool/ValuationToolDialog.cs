/*
 * Shows the assets picked elsewhere in the application, lets the user choose a scenario, model
 * output type and volume type, and asks a ValuationToolGeneratorUCube to produce the economic
 * model document. The generator reports back through events: data refresh, new asset list, status
 * text, errors, finish and cancel. Each handler passes its work to the UI thread with Invoke
 * before it touches any control. Packages from the shared client connection are passed on to the
 * generator. The asset controls live in one shared list, _assetControls. ValidateAssets and
 * OnAssetPropertyChanged both check that list for duplicate short names and invalid entries, and
 * the result decides whether Create, Add Empty Asset and the volume panel are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Attributes;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Gui.Preferences;
using WelleLia.CoreApiClient;
using WelleLia.CoreApiClient.Models;

namespace Jallalin.ZalnoZa.Gui.ValuationTool
{
    /// <summary>
    /// The form is built together with its generator, and closing the form cancels the generator's
    /// work and detaches the form from it.
    /// </summary>
    public class ValuationToolDialog : Form
    {
        /// <summary>
        /// These are module ids given to UserLicense.HasAccess in IsValid; UCUBE_PREMIUM is also
        /// used in button1_Click to look up the help-center product.
        /// </summary>
        private const int UCUBE_PREMIUM = 32;
        private const int UCUBE_NWE_PREMIUM = 62;
        private const int UCUBE_NCS_PREMIUM = 63;
        private const int UCUBE_UKCS_PREMIUM = 64;
        private const int UCUBE_NCS_UKCS_PREMIUM = 194;

        /// <summary>
        /// linkClientPortalUEM_LinkClicked starts this through the shell; the same address also
        /// appears in the link label's text and LinkArea, so keep the three in step.
        /// </summary>
        private const string CLIENT_PORTAL_UEM_URL = "https://portal.example/models/uem";

        /// <summary>
        /// ValidateAssets rejects a selection once its count reaches the limit (&gt;=), so a valid
        /// simulator selection has at most 4999 assets and a valid full-model selection at most
        /// 999.
        /// </summary>
        public const int MAXIMUM_SIMULATOR_ASSETS = 5000;
        public const int MAXIMUM_FULL_ASSETS = 1000;
        /// <summary>
        /// Above this count ValidateAssets shows the slowness warning. ProcessAssetPackage also
        /// stops adding controls once the panel holds more than this many, so a cleared panel
        /// receives 201 controls while infoAssets still shows the full count.
        /// </summary>
        public const int ASSET_WARNING_THRESHOLD = 200;
        /// <summary>
        /// The counter is incremented before use, so successive empty assets are named "Asset 1",
        /// "Asset 2", … and get ids -1, -2, …, which stay apart from real asset ids.
        /// </summary>
        private int _emptyAssetsCount = 0;
        private readonly ValuationToolGeneratorUCube _vtg;
        /// <summary>
        /// This stays null until the first ProcessAssetPackage call. Every control whose handler
        /// reads it (the model-type radios and Add Empty Asset) starts disabled and is enabled only
        /// there.
        /// </summary>
        private List<ValuationToolControl> _assetControls;
        /// <summary>
        /// Set when Create starts; while it is true, vtg_DataUpdate_safe ignores refresh requests
        /// so the asset panel is not cleared during generation.
        /// </summary>
        private bool _running;

        private IContainer components;
        private Button btnCreate;
        private Label infoStatus;
        private Label label1;
        private Label infoAssets;
        private Label label2;
        private Label label3;
        private Label label5;
        private ComboBox infoScenario;
        private Button button1;
        private CheckBox chkLocalTemplate;
        private Label warningManyAssets;
        private Button actionCancel;
        private Button btnAddEmptyAsset;
        private Panel pnlModelType;
        private Label lblModelType;
        private RadioButton rbModelTypeFull;
        private RadioButton rbModelTypeSimulator;
        private Panel FullModelPanel;
        private FlowLayoutPanel pnlAssets;
        private Panel pnlVolumeType;
        private RadioButton rb2pReserves;
        private Label lblVolumesType;
        private RadioButton rbResourcePotential;
        private Panel pnlClientPortalInfo;
        private LinkLabel linkClientPortalUEM;

        /// <summary>
        /// Grants access in two ways. In the first cube group, either the Spreadsheet module or
        /// UCUBE_PREMIUM is enough. In the second group, any of the listed premium modules or
        /// module names is enough. The active cube may belong to a group directly or through
        /// CubeAccess compatibility; any other cube returns false.
        /// </summary>
        public static bool IsValid
        {
            get
            {
                if (UserLicense.Instance.ActiveCube.Id == 1 || CubeAccess.GetCubeCompatibility().Contains(1)  || UserLicense.Instance.ActiveCube.Id == 236 || UserLicense.Instance.ActiveCube.Id == 140 || CubeAccess.GetCubeCompatibility().Contains(140))
                {
                    if (UserLicense.Instance.ModuleNames.Values.Contains("Spreadsheet") || UserLicense.Instance.HasAccess(UCUBE_PREMIUM))
                    {
                        return true;
                    }
                }
                else if (UserLicense.Instance.ActiveCube.Id == 213 || CubeAccess.GetCubeCompatibility().Contains(213))
                {
                    if (UserLicense.Instance.ModuleNames.Values.Contains("NCS Solution Premium") || UserLicense.Instance.ModuleNames.Values.Contains("Spreadsheet")
                        || UserLicense.Instance.HasAccess(UCUBE_NWE_PREMIUM) || UserLicense.Instance.HasAccess(UCUBE_NCS_PREMIUM) || UserLicense.Instance.HasAccess(UCUBE_UKCS_PREMIUM)
                        || UserLicense.Instance.HasAccess(UCUBE_NCS_UKCS_PREMIUM))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// One source serves the dialog's whole life: Create receives its token, and OnFormClosing
        /// cancels it.
        /// </summary>
        CancellationTokenSource _cancelationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// The combo is filled before the generator exists; the generator is created before any
        /// handler is attached. A failed mapping load shows an error but still finishes building
        /// the dialog.
        /// </summary>
        internal ValuationToolDialog()
        {
            InitializeComponent();

            // Enum values are added in declaration order, and index 0 is then selected. Each item
            // keeps its enum value as Tag, which actionCreate_Click casts back.
            foreach (ValuationToolScenarioType s in Enum.GetValues(typeof(ValuationToolScenarioType)))
            {
                var caption = getCaptionForScenario(s);
                infoScenario.Items.Add(new ComboBoxObjectItem(caption, s));
            }
            infoScenario.SelectedIndex = 0;

            _vtg = new ValuationToolGeneratorUCube();

            if (!_vtg.IsMappingLoaded)
            {
                // This is called before the generator's OnShowError handler is attached, so it
                // shows the message directly.
                vtg_ShowErrorMessage("Something went wrong, please try again or contact support.");
            }

            // This is a static connection event; OnClosing detaches it so that packages stop
            // reaching the closed form.
            ClientConnection.Connection.PackageReceived += Connection_PackageReceived;
            _vtg.DataUpdate += vtg_DataUpdate;
            _vtg.AssetSelectionChanged += vtg_AssetSelectionChanged;
            _vtg.StatusMessageUpdated += vtg_StatusMessageUpdated;
            _vtg.OnShowError += vtg_ShowErrorMessage;
            _vtg.Finished += vtg_Finished;
            _vtg.Cancelled += vtg_Cancelled;
        }

        private void Connection_PackageReceived(WelleLia.CubeBrowser.Package.CubePackage package)
        {
            _vtg?.PackageRecieved(package);
        }

        /// <summary>
        /// The generator may raise events from a worker thread. Invoke blocks that thread until the
        /// UI thread has run the handler.
        /// </summary>
        private void vtg_Cancelled(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)cancelSafe);
                return;
            }

            cancelSafe();
        }

        /// <summary>
        /// Only the status and the Cancel button change here; the other inputs stay as Create left
        /// them.
        /// </summary>
        private void cancelSafe()
        {
            infoStatus.Text = "Cancelled...";
            actionCancel.Enabled = false;
        }

        /// <summary>
        /// Closing the form runs OnFormClosing and OnClosing, which cancel the generator, close its
        /// connections and remove the handlers.
        /// </summary>
        private void vtg_Finished()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)Close);
                return;
            }
            Close();
        }

        private void vtg_ShowErrorMessage(string message)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { showErrorMessageSafe(message); });
                return;
            }

            showErrorMessageSafe(message);
        }


        private void vtg_StatusMessageUpdated(string message)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { setStatusSafe(message); });
                return;
            }

            setStatusSafe(message);
        }

        private void vtg_AssetSelectionChanged(List<ValuationToolControl> controls)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate { ProcessAssetPackage(controls); });
                return;
            }

            ProcessAssetPackage(controls);
        }

        /// <summary>
        /// Ignored during generation. Otherwise it detaches PropertyChanged from
        /// ValuationToolAssetNameControl children and then empties the panel. Create and the volume
        /// panel stay disabled until ProcessAssetPackage revalidates.
        /// </summary>
        private void vtg_DataUpdate_safe()
        {
            if (_running)
            {
                return;
            }

            foreach (Control con in pnlAssets.Controls)
            {
                if (con is ValuationToolAssetNameControl assetControl)
                    assetControl.PropertyChanged -= OnAssetPropertyChanged;
            }

            pnlAssets.Controls.Clear();
            btnCreate.Enabled = false;
            pnlVolumeType.Enabled = false;
            infoAssets.Text = "";
            infoStatus.Text = "Fetching assets..";
        }

        private void vtg_DataUpdate()
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)vtg_DataUpdate_safe);
                return;
            }
            vtg_DataUpdate_safe();
        }

        /// <summary>
        /// Reads the CaptionAttribute on the enum member through reflection. Every member must
        /// carry one; otherwise indexing attributes[0] throws.
        /// </summary>
        private static string getCaptionForScenario(ValuationToolScenarioType a)
        {
            var type = typeof(ValuationToolScenarioType);
            var memInfo = type.GetMember(a.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(CaptionAttribute), false);
            var att = attributes[0] as CaptionAttribute;
            return att?.Text;
        }

        /// <summary>
        /// Closes the generator's connections and removes every handler the constructor attached.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            _vtg.CloseConnections();

            _vtg.DataUpdate -= vtg_DataUpdate;
            _vtg.AssetSelectionChanged -= vtg_AssetSelectionChanged;
            _vtg.StatusMessageUpdated -= vtg_StatusMessageUpdated;
            _vtg.OnShowError -= vtg_ShowErrorMessage;
            _vtg.Finished -= vtg_Finished;
            _vtg.Cancelled -= vtg_Cancelled;

            ClientConnection.Connection.PackageReceived -= Connection_PackageReceived;
        }

        /// <summary>
        /// Stores the full list, enables model-type choice, fills the panel up to the warning
        /// threshold and subscribes each shown control. It then sets Create, Add Empty Asset and
        /// the volume panel from ValidateAssets.
        /// </summary>
        void ProcessAssetPackage(List<ValuationToolControl> controls)
        {
            _assetControls = controls;
            pnlModelType.Enabled = true;

            foreach (var con in controls)
            {
                if (pnlAssets.Controls.Count > ASSET_WARNING_THRESHOLD)
                {
                    break;
                }
                pnlAssets.Controls.Add(con);
                con.PropertyChanged += OnAssetPropertyChanged;
            }

            infoAssets.Text = controls.Count.ToString();
            if (ValidateAssets())
            {
                btnCreate.Enabled = true;
                btnAddEmptyAsset.Enabled = true;
            }
            else
            {
                btnCreate.Enabled = false;
                btnAddEmptyAsset.Enabled = false;
            }
            pnlVolumeType.Enabled = btnCreate.Enabled;
        }

        /// <summary>
        /// Checks run in this order: empty selection, hard limit, size warning, then duplicates and
        /// invalid entries. For example, 250 assets with the formula model pass the limit (250 &lt;
        /// 1000) and show the warning; 1000 assets fail it and hide the warning.
        /// </summary>
        private bool ValidateAssets()
        {
            infoStatus.Text = string.Empty;
            infoStatus.ForeColor = System.Drawing.Color.Black;

            var maxAssets = rbModelTypeSimulator.Checked ? MAXIMUM_SIMULATOR_ASSETS : MAXIMUM_FULL_ASSETS;

            if (_assetControls.Count <= 0)
            {
                infoStatus.Text = "No assets selected..";
                return false;
            }
            if (_assetControls.Count >= maxAssets)
            {
                infoStatus.ForeColor = System.Drawing.Color.Red;
                warningManyAssets.Visible = false;
                infoStatus.Text = $"{_assetControls.Count} assets selected. The {(rbModelTypeSimulator.Checked? "Macro based" : "Formula based")} model supports maximum \n" +
                 $"{maxAssets} assets. Please select less than {maxAssets} assets or change model.";
                return false;
            }

            if (_assetControls.Count > ASSET_WARNING_THRESHOLD && _assetControls.Count < maxAssets)
            {
                warningManyAssets.Text = $"{_assetControls.Count} Assets selected. Exporting more than 200 assets may take time and be unstable.\nThe Spreadsheet " +
                    $"currently supports up to {MAXIMUM_FULL_ASSETS} (Full model), {MAXIMUM_SIMULATOR_ASSETS} (Simulator model) assets.\nSee \"Read me\" sheet if you need more.";
                warningManyAssets.Visible = true;
            }

            // Grouping by ShortName and skipping the first of each group flags only later repeats:
            // for names A, B, A, only the third control counts as a duplicate. Anonymous types
            // compare by value, so equal names share a group.
            var duplicates = _assetControls
                .GroupBy(c => new { Name = c.Asset.ShortName })
                .SelectMany(c => c.Skip(1))
                .ToList();

            // Every asset's Duplicate flag is rewritten, so a flag is cleared once its name
            // becomes unique again.
            _assetControls.ForEach(c => c.Asset.Duplicate = duplicates.Contains(c));
            bool hasDuplicates = duplicates.Count > 0;
            bool hasInvalidControls = _assetControls.Any(c => !c.IsValid);

            if (hasDuplicates || hasInvalidControls)
            {
                // Puts duplicates first and then invalid controls, because false sorts before
                // true. This reorders only the list; the panel's order is unchanged.
                _assetControls = _assetControls
                    .OrderByDescending(c => c.Asset.Duplicate)
                    .ThenBy(c => c.IsValid)
                    .ToList();
            }

            infoStatus.ForeColor = hasDuplicates || hasInvalidControls ? System.Drawing.Color.Red : DefaultForeColor;
            infoStatus.Text = hasDuplicates ? "Duplicate asset names, please change names."
                : hasInvalidControls ? "Invalid data. Please fix the errors before continuing." : "Ready!";

            return !hasDuplicates && !hasInvalidControls;
        }

        /// <summary>
        /// Repeats ValidateAssets' duplicate and validity checks on every ShortName or IsValid
        /// change, without the count limits, and sets the buttons directly.
        /// </summary>
        void OnAssetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("ShortName") || e.PropertyName.Equals("IsValid"))
            {
                var duplicates = _assetControls
                    .GroupBy(c => new { Name = c.Asset.ShortName })
                    .SelectMany(c => c.Skip(1))
                    .ToList();

                _assetControls.ForEach(c => c.Asset.Duplicate = duplicates.Contains(c));
                bool hasDuplicates = duplicates.Count > 0;
                var hasInvalidControls = _assetControls.Any(c => !c.IsValid);

                if (hasDuplicates || hasInvalidControls)
                {
                    _assetControls = _assetControls
                        .OrderByDescending(c => c.Asset.Duplicate)
                        .ThenBy(c => c.IsValid)
                        .ToList();
                }

                infoStatus.ForeColor = hasDuplicates || hasInvalidControls ? System.Drawing.Color.Red : DefaultForeColor;
                infoStatus.Text = hasDuplicates ? "Duplicate asset names, please change names."
                    : hasInvalidControls ? "Invalid data. Please fix the errors before continuing." : "Ready!";

                btnCreate.Enabled = btnAddEmptyAsset.Enabled = !hasDuplicates && !hasInvalidControls;
                pnlVolumeType.Enabled = btnCreate.Enabled;
            }
        }

        void setStatusSafe(string message)
        {
            infoStatus.Text = message;
        }

        /// <summary>
        /// Reports generator progress as message and percentage in the given label. Report writes
        /// to the label without any thread marshalling of its own.
        /// </summary>
        private class Progress : IProgress<CoreAPIQueue>
        {
            private readonly Label _progressLabel;
            public Progress(Label progressLabel)
            {
                _progressLabel = progressLabel;
            }
            public void Report(CoreAPIQueue value)
            {
                _progressLabel.Text = $"Status: {value.Message}\nProgress: {value.Progress}%";
            }
        }

        /// <summary>
        /// The Custom scenario first needs a confirmed interpolation field; cancelling that dialog
        /// returns before anything is locked. Next, every input is disabled, Cancel is enabled, and
        /// empty assets go to the generator. Only then is the view model built and generation
        /// awaited.
        /// </summary>
        private async void actionCreate_Click(object sender, EventArgs e)
        {
            var selectedScenario = (ValuationToolScenarioType)((ComboBoxObjectItem)infoScenario.SelectedItem).Tag;
            if (selectedScenario == ValuationToolScenarioType.Custom)
            {
                var interpolatedMeasureField = ShowInterpolationDialog();
                if (interpolatedMeasureField == null)
                    return;

                _vtg.SetCustomScenario(interpolatedMeasureField);
            }

            infoStatus.Text = rbModelTypeFull.Checked ? "Fetching packages" : "Generating document...";
            _running = true;
            pnlAssets.Enabled = false;
            btnCreate.Enabled = false;
            pnlVolumeType.Enabled = false;
            infoScenario.Enabled = false;
            chkLocalTemplate.Enabled = false;
            actionCancel.Enabled = true;
            pnlModelType.Enabled = false;
            button1.Enabled = false;
            infoScenario.Enabled = false;
            btnAddEmptyAsset.Enabled = false;

            // Each hand-made empty asset is handed to the generator before
            // GetUCubeEmInputViewModel runs.
            foreach (Control control in pnlAssets.Controls)
            {
                if (control is ValuationToolEmptyAssetControl emptyAsset)
                {
                    _vtg.ProcessEmptyAsset(emptyAsset);
                }
            }

            infoStatus.Visible = true;
            infoStatus.Text = "Starting...";

            try
            {
                var viewModel = _vtg.GetUCubeEmInputViewModel(selectedScenario);
                // Type is 1 for the formula model and 0 for the macro model; VolumesType is 1 for
                // Modeled 2P and 0 for Resource Potential.
                viewModel.Type = rbModelTypeFull.Checked ? 1 : 0;
                viewModel.VolumesType = rb2pReserves.Checked ? 1 : 0;
                await _vtg.Create(viewModel, new Progress(infoStatus), _cancelationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation leaves the status label visible and showing the last message.
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"error: {ex.Message}");
            }

            infoStatus.Visible = false;
        }

        /// <summary>
        /// Fetches a fixed interpolated field from the cube structure and shows it in a modal
        /// dialog; returns that same object on OK and null on any other result.
        /// </summary>
        private InterpolatedMeasureField ShowInterpolationDialog()
        {
            var customField = (InterpolatedMeasureField)CubeStructure.Structure.GetField(56363114u);
            var dialog = new InterpolationDialog(customField);
            dialog.ShowDialog(this);

            if (dialog.DialogResult != DialogResult.OK)
            {
                return null;
            }
            return customField;
        }

        private void showErrorMessageSafe(string text)
        {
            MessageBox.Show(this, text);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Process.Start(CoreApiServiceConsumer.Instance.GetProduct(UCUBE_PREMIUM).HelpCenterLink);
        }

        private void linkClientPortalUEM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(CLIENT_PORTAL_UEM_URL);
        }

        /// <summary>
        /// Closing triggers OnFormClosing, which cancels both the generator and the token source.
        /// </summary>
        private void actionCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The first click creates "Asset 1" with id -1. Its lookup lists come from the generator.
        /// It is validated before its handler is attached, then added to both the panel and
        /// _assetControls. Create stays disabled until a ShortName or IsValid change passes
        /// OnAssetPropertyChanged.
        /// </summary>
        private void btnAddEmptyAsset_Click(object sender, EventArgs e)
        {
            var assetNameStandard = $"Asset {++_emptyAssetsCount}";
            var asset = new ValuationToolAsset(-_emptyAssetsCount, null, assetNameStandard, assetNameStandard, string.Empty, string.Empty, string.Empty);
            var newControl = new ValuationToolEmptyAssetControl
            {
                Asset = asset,
                Lifecycles = _vtg.GetLifecycleCategories(),
                Countries = _vtg.GetCountries(),
                TaxUnits = _vtg.GetTaxUnits()
            };

            newControl.ValidateEntity();
            newControl.PropertyChanged += OnAssetPropertyChanged;

            pnlAssets.Controls.Add(newControl);
            newControl.Focus();

            _assetControls.Add(newControl);
            btnCreate.Enabled = btnAddEmptyAsset.Enabled = false;
            pnlVolumeType.Enabled = btnCreate.Enabled;
        }

        /// <summary>
        /// Switching model type changes the asset limit (1000 or 5000), so the whole selection is
        /// revalidated.
        /// </summary>
        private void rbModelType_Click(object sender, EventArgs e)
        {
            if (ValidateAssets())
            {
                btnCreate.Enabled = true;
                btnAddEmptyAsset.Enabled = true;
            }
            else
            {
                btnCreate.Enabled = false;
                btnAddEmptyAsset.Enabled = false;
            }
            pnlVolumeType.Enabled = btnCreate.Enabled;
        }

        /// <summary>
        /// The generator and the token source are cancelled before the base class raises
        /// FormClosing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            _vtg.Cancel();
            _cancelationTokenSource.Cancel();
            base.OnFormClosing(e);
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
        /// The initial states set here matter to the logic: Create, Cancel and Add Empty Asset
        /// start disabled, the model-type and volume panels start disabled, the formula model and
        /// Resource Potential start checked, and the local-template box starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            btnCreate = new Button();
            infoStatus = new Label();
            label1 = new Label();
            infoAssets = new Label();
            label2 = new Label();
            label3 = new Label();
            label5 = new Label();
            infoScenario = new ComboBox();
            button1 = new Button();
            chkLocalTemplate = new CheckBox();
            warningManyAssets = new Label();
            actionCancel = new Button();
            btnAddEmptyAsset = new Button();
            pnlModelType = new Panel();
            rbModelTypeSimulator = new RadioButton();
            lblModelType = new Label();
            rbModelTypeFull = new RadioButton();
            FullModelPanel = new Panel();
            pnlAssets = new FlowLayoutPanel();
            pnlVolumeType = new Panel();
            rb2pReserves = new RadioButton();
            lblVolumesType = new Label();
            rbResourcePotential = new RadioButton();
            pnlClientPortalInfo = new Panel();
            linkClientPortalUEM = new LinkLabel();
            pnlModelType.SuspendLayout();
            FullModelPanel.SuspendLayout();
            pnlVolumeType.SuspendLayout();
            pnlClientPortalInfo.SuspendLayout();
            SuspendLayout();

            // btnCreate
            btnCreate.Enabled = false;
            btnCreate.Location = new System.Drawing.Point(653, 567);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new System.Drawing.Size(75, 27);
            btnCreate.TabIndex = 0;
            btnCreate.Text = "Create";
            btnCreate.UseVisualStyleBackColor = true;
            btnCreate.Click += actionCreate_Click;

            // infoStatus
            infoStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            infoStatus.AutoSize = true;
            infoStatus.Location = new System.Drawing.Point(14, 588);
            infoStatus.Name = "infoStatus";
            infoStatus.Size = new System.Drawing.Size(35, 13);
            infoStatus.TabIndex = 1;
            infoStatus.Text = "label1";

            // label1
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 35);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(84, 13);
            label1.TabIndex = 2;
            label1.Text = "Assets selected:";

            // infoAssets
            infoAssets.AutoSize = true;
            infoAssets.Location = new System.Drawing.Point(96, 35);
            infoAssets.Name = "infoAssets";
            infoAssets.Size = new System.Drawing.Size(13, 13);
            infoAssets.TabIndex = 3;
            infoAssets.Text = "0";

            // label2
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 8);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(330, 13);
            label2.TabIndex = 4;
            label2.Text = "Select assets to export using Asset tab or as portfolio (see Read me).";

            // label3
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 66);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(62, 13);
            label3.TabIndex = 6;
            label3.Text = "Asset name";

            // label5
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(15, 471);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(85, 13);
            label5.TabIndex = 8;
            label5.Text = "UCube Scenario";

            // infoScenario
            infoScenario.DropDownStyle = ComboBoxStyle.DropDownList;
            infoScenario.FormattingEnabled = true;
            infoScenario.Location = new System.Drawing.Point(108, 468);
            infoScenario.Name = "infoScenario";
            infoScenario.Size = new System.Drawing.Size(169, 21);
            infoScenario.TabIndex = 9;

            // button1
            button1.Location = new System.Drawing.Point(491, 567);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 27);
            button1.TabIndex = 10;
            button1.Text = "Read me";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;

            // chkLocalTemplate
            chkLocalTemplate.AutoSize = true;
            chkLocalTemplate.Location = new System.Drawing.Point(619, 472);
            chkLocalTemplate.Name = "chkLocalTemplate";
            chkLocalTemplate.Size = new System.Drawing.Size(113, 17);
            chkLocalTemplate.TabIndex = 11;
            chkLocalTemplate.Text = "Use local template";
            chkLocalTemplate.UseVisualStyleBackColor = true;
            chkLocalTemplate.Visible = false;

            // warningManyAssets
            warningManyAssets.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            warningManyAssets.AutoSize = true;
            warningManyAssets.ForeColor = System.Drawing.Color.Blue;
            warningManyAssets.Location = new System.Drawing.Point(15, 543);
            warningManyAssets.Name = "warningManyAssets";
            warningManyAssets.Size = new System.Drawing.Size(0, 13);
            warningManyAssets.TabIndex = 12;
            warningManyAssets.Visible = false;

            // actionCancel
            actionCancel.Enabled = false;
            actionCancel.Location = new System.Drawing.Point(572, 567);
            actionCancel.Name = "actionCancel";
            actionCancel.Size = new System.Drawing.Size(75, 27);
            actionCancel.TabIndex = 13;
            actionCancel.Text = "Cancel";
            actionCancel.UseVisualStyleBackColor = true;
            actionCancel.Click += actionCancel_Click;

            // btnAddEmptyAsset
            btnAddEmptyAsset.Enabled = false;
            btnAddEmptyAsset.Location = new System.Drawing.Point(587, 52);
            btnAddEmptyAsset.Name = "btnAddEmptyAsset";
            btnAddEmptyAsset.Size = new System.Drawing.Size(129, 27);
            btnAddEmptyAsset.TabIndex = 14;
            btnAddEmptyAsset.Text = "Add Empty Asset";
            btnAddEmptyAsset.UseVisualStyleBackColor = true;
            btnAddEmptyAsset.Click += btnAddEmptyAsset_Click;

            // pnlModelType
            pnlModelType.Controls.Add(rbModelTypeSimulator);
            pnlModelType.Controls.Add(lblModelType);
            pnlModelType.Controls.Add(rbModelTypeFull);
            pnlModelType.Enabled = false;
            pnlModelType.Location = new System.Drawing.Point(12, 62);
            pnlModelType.Name = "pnlModelType";
            pnlModelType.Size = new System.Drawing.Size(368, 28);
            pnlModelType.TabIndex = 16;

            // rbModelTypeSimulator
            rbModelTypeSimulator.AutoSize = true;
            rbModelTypeSimulator.Location = new System.Drawing.Point(248, 6);
            rbModelTypeSimulator.Name = "rbModelTypeSimulator";
            rbModelTypeSimulator.Size = new System.Drawing.Size(116, 17);
            rbModelTypeSimulator.TabIndex = 2;
            rbModelTypeSimulator.Text = "Excel Macro based";
            rbModelTypeSimulator.UseVisualStyleBackColor = true;
            rbModelTypeSimulator.Click += rbModelType_Click;

            // lblModelType
            lblModelType.AutoSize = true;
            lblModelType.Location = new System.Drawing.Point(3, 8);
            lblModelType.Name = "lblModelType";
            lblModelType.Size = new System.Drawing.Size(95, 13);
            lblModelType.TabIndex = 1;
            lblModelType.Text = "Model output type:";

            // rbModelTypeFull
            rbModelTypeFull.AutoSize = true;
            rbModelTypeFull.Checked = true;
            rbModelTypeFull.Location = new System.Drawing.Point(121, 6);
            rbModelTypeFull.Name = "rbModelTypeFull";
            rbModelTypeFull.Size = new System.Drawing.Size(123, 17);
            rbModelTypeFull.TabIndex = 0;
            rbModelTypeFull.TabStop = true;
            rbModelTypeFull.Text = "Excel Formula based";
            rbModelTypeFull.UseVisualStyleBackColor = true;
            rbModelTypeFull.Click += rbModelType_Click;

            // FullModelPanel
            FullModelPanel.Controls.Add(label2);
            FullModelPanel.Controls.Add(label1);
            FullModelPanel.Controls.Add(btnAddEmptyAsset);
            FullModelPanel.Controls.Add(pnlAssets);
            FullModelPanel.Controls.Add(infoAssets);
            FullModelPanel.Controls.Add(label3);
            FullModelPanel.Location = new System.Drawing.Point(12, 96);
            FullModelPanel.Name = "FullModelPanel";
            FullModelPanel.Size = new System.Drawing.Size(720, 366);
            FullModelPanel.TabIndex = 17;

            // pnlAssets
            pnlAssets.AutoScroll = true;
            pnlAssets.Location = new System.Drawing.Point(0, 95);
            pnlAssets.Name = "pnlAssets";
            pnlAssets.Size = new System.Drawing.Size(717, 252);
            pnlAssets.TabIndex = 15;

            // pnlVolumeType
            pnlVolumeType.Controls.Add(rb2pReserves);
            pnlVolumeType.Controls.Add(lblVolumesType);
            pnlVolumeType.Controls.Add(rbResourcePotential);
            pnlVolumeType.Enabled = false;
            pnlVolumeType.Location = new System.Drawing.Point(12, 501);
            pnlVolumeType.Name = "pnlVolumeType";
            pnlVolumeType.Size = new System.Drawing.Size(437, 28);
            pnlVolumeType.TabIndex = 18;

            // rb2pReserves
            rb2pReserves.AutoSize = true;
            rb2pReserves.Location = new System.Drawing.Point(321, 6);
            rb2pReserves.Name = "rb2pReserves";
            rb2pReserves.Size = new System.Drawing.Size(81, 17);
            rb2pReserves.TabIndex = 2;
            rb2pReserves.Text = "Modeled 2P";
            rb2pReserves.UseVisualStyleBackColor = true;

            // lblVolumesType
            lblVolumesType.AutoSize = true;
            lblVolumesType.Location = new System.Drawing.Point(3, 8);
            lblVolumesType.Name = "lblVolumesType";
            lblVolumesType.Size = new System.Drawing.Size(188, 13);
            lblVolumesType.TabIndex = 1;
            lblVolumesType.Text = "Include values in the economic model:";

            // rbResourcePotential
            rbResourcePotential.AutoSize = true;
            rbResourcePotential.Checked = true;
            rbResourcePotential.Location = new System.Drawing.Point(195, 6);
            rbResourcePotential.Name = "rbResourcePotential";
            rbResourcePotential.Size = new System.Drawing.Size(115, 17);
            rbResourcePotential.TabIndex = 0;
            rbResourcePotential.TabStop = true;
            rbResourcePotential.Text = "Resource Potential";
            rbResourcePotential.UseVisualStyleBackColor = true;

            // pnlClientPortalInfo
            pnlClientPortalInfo.BackColor = System.Drawing.Color.FromArgb(255, 248, 225);
            pnlClientPortalInfo.BorderStyle = BorderStyle.FixedSingle;
            pnlClientPortalInfo.Controls.Add(linkClientPortalUEM);
            pnlClientPortalInfo.Location = new System.Drawing.Point(12, 12);
            pnlClientPortalInfo.Name = "pnlClientPortalInfo";
            pnlClientPortalInfo.Size = new System.Drawing.Size(720, 42);
            pnlClientPortalInfo.TabIndex = 19;

            // linkClientPortalUEM
            linkClientPortalUEM.AutoSize = true;
            linkClientPortalUEM.Location = new System.Drawing.Point(12, 13);
            linkClientPortalUEM.Name = "linkClientPortalUEM";
            linkClientPortalUEM.Size = new System.Drawing.Size(629, 17);
            linkClientPortalUEM.TabIndex = 1;
            linkClientPortalUEM.TabStop = true;
            linkClientPortalUEM.Text = "Access the latest UCube Economic Model via the Client Portal: https://portal.example/models/uem";
            linkClientPortalUEM.LinkArea = new LinkArea(62, 50);
            linkClientPortalUEM.UseCompatibleTextRendering = true;
            linkClientPortalUEM.LinkClicked += linkClientPortalUEM_LinkClicked;

            // ValuationToolDialog
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(738, 628);
            Controls.Add(pnlClientPortalInfo);
            Controls.Add(pnlVolumeType);
            Controls.Add(FullModelPanel);
            Controls.Add(pnlModelType);
            Controls.Add(actionCancel);
            Controls.Add(warningManyAssets);
            Controls.Add(chkLocalTemplate);
            Controls.Add(button1);
            Controls.Add(infoScenario);
            Controls.Add(label5);
            Controls.Add(infoStatus);
            Controls.Add(btnCreate);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "ValuationToolDialog";
            Text = "UCube Economic Model";
            pnlModelType.ResumeLayout(false);
            pnlModelType.PerformLayout();
            FullModelPanel.ResumeLayout(false);
            FullModelPanel.PerformLayout();
            pnlVolumeType.ResumeLayout(false);
            pnlVolumeType.PerformLayout();
            pnlClientPortalInfo.ResumeLayout(false);
            pnlClientPortalInfo.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
