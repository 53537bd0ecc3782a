/*
 * Lets the user pick report files that belong to the assets in the active tab's data view, then
 * fetch them from the server and either open them or copy them into a report folder. A static
 * reid-to-report mapping is requested once per process; until it arrives nothing else happens.
 * After that, the active tab's layout is rewritten into a request that lists each asset together
 * with its reid, and the reply is grouped into one list entry per report. Replies arrive through a
 * single PackageReceived handler that routes them by package type and marshals UI work onto the
 * form thread. Pressing create sends one file request per checked report on a worker thread, and
 * the form closes once every file reply has been handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Package;
using WelleLia.CubeBrowser.Data;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;
using SevenZip.Compression.LZMA;

namespace Jallalin.ZalnoZa.Gui.Asset_Report
{
    public partial class AssetReportDialog : Form
    {
        /// <summary>
        /// Field ids used to build and read the asset request; checkManager, createAssetPackage and
        /// processAssetPackage all depend on them.
        /// </summary>
        private const uint AssetId = 543;
        private const uint AssetTypeId = 148491;
        private const uint AssetTypeFieldId = 148495;
        private const uint ReidId = 547035;
        private TabBase tab;
        /// <summary>
        /// True from the moment create is pressed, so checkManager stops rebuilding the list while
        /// the download runs.
        /// </summary>
        private bool running = false;
        /// <summary>
        /// Request id of the last asset request, used to match the TableDataPackage reply that
        /// belongs to it.
        /// </summary>
        private long assetPackageId;
        private int filesToDownload;
        private int filesDownloaded;
        /// <summary>
        /// Report name mapped to the assets that use it; rebuilt by each checkManager call.
        /// </summary>
        private Dictionary<string, List<AssetReportAsset>> reports;
        private string tempPath = "";
        private string reportFolder = "";
        private Dictionary<string, ListViewItem> reportControls;
        /// <summary>
        /// Static, so the mapping fetched by the first dialog is reused by later dialogs, which
        /// then go straight to checkManager.
        /// </summary>
        private static Dictionary<string, AssetReport> reidReports;
        /// <summary>
        /// Null until create is pressed, so ProcessFile records downloaded files only during a
        /// create run.
        /// </summary>
        private List<AssetReportFileInfo> _files;

        public AssetReportDialog()
        {
            InitializeComponent();
            tempPath = FilePath.CombineUserData(new string[]
            {
                "SystemFiles",
                UserLicense.Instance.Username,
                "Other",
                "Temp"
            });

            actionCreate.Enabled = false;
            tab = TabPanel.MainInstance.ActiveTab;
            // Each of these subscriptions is undone in OnClosing; leaving one behind would keep
            // calling into a closed form.
            tab.Manager.DataChanged += Manager_DataChanged;
            ClientConnection.Connection.PackageReceived += Connection_PackageReceived;
            TabPanel.MainInstance.ActiveTabChanged += MainInstance_ActiveTabChanged;            

            reportFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Jallalin Asset Reports");

            infoPath.Text = reportFolder;
            // Either fetch the mapping first, whose reply ends in checkManager through
            // ProcessReportsPackage, or build the asset list now.
            if (reidReports == null)
            {
                fetchReportsList();
            }
            else
            {
                checkManager();
            }
        }

        private void fetchReportsList()
        {
            setStatus("Fetching list of reports..");
            
            var package = new AssetReportMappingRequestPackage();
            ClientConnection.Connection.Send(package);
        }

        public static bool IsValid
        {
            get { return false; }
        }
        
        /// <summary>
        /// Moves the DataChanged subscription from the old tab's manager to the new one, so only
        /// the visible tab triggers list rebuilds.
        /// </summary>
        private void MainInstance_ActiveTabChanged(TabBase tab)
        {
            if (this.tab != null)
            {
                this.tab.Manager.DataChanged -= Manager_DataChanged;
            }
            this.tab = tab;
            this.tab.Manager.DataChanged += Manager_DataChanged;
            
            // The event may be raised off the UI thread, so the rebuild is queued with BeginInvoke
            // rather than touching controls directly.
            if (InvokeRequired)
            {
                MethodInvoker method = checkManager;
                BeginInvoke(method);
                return;
            }

            checkManager();
        }

        private void Manager_DataChanged(object source, DataChangedArgs args)
        {
            if (InvokeRequired)
            {
                MethodInvoker method = checkManager;
                BeginInvoke(method);
                return;
            }

            checkManager();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            ClientConnection.Connection.PackageReceived -= Connection_PackageReceived;
            tab.Manager.DataChanged -= Manager_DataChanged;
            TabPanel.MainInstance.ActiveTabChanged -= MainInstance_ActiveTabChanged;
        }

        /// <summary>
        /// Rewrites a copy of the tab's request so the asset field sits in rows and reid is
        /// appended after it, fields with id 0 stay in columns, every other field becomes a filter,
        /// and the asset type filter is narrowed to the single member AssetTypeFieldId.
        /// </summary>
        private void createAssetPackage(DataManager dataManager)
        {
            var package = dataManager.CreateRequest().RequestPackage;
            // find asset-field
            for (int i = 0; i < package.Columns.Count; i++)
            {
                var col = package.Columns[i];
                if (col.Id == AssetId)
                {
                    package.Columns.Remove(col);
                    package.Rows.Add(col);
                    // Removing shifts later items down one place, so the index steps back to avoid
                    // skipping the next column; the same pattern is used in the loops below.
                    i--;
                    continue;
                }
                // Id 0 columns are left in place; every other column becomes a filter.
                if (col.Id == 0) continue;
                package.Columns.Remove(col);
                package.Filters.Add(col);
                i--;
            }
            for (int i = 0; i < package.Rows.Count; i++)            
            {
                var row = package.Rows[i];
                // An id 0 row is moved to columns, so the rows end up holding only asset fields.
                if (row.Id == 0)
                {
                    package.Rows.Remove(row);
                    package.Columns.Add(row);
                    i--;
                    continue;
                }
                if (row.Id == AssetId) continue;
                package.Rows.Remove(row);
                package.Filters.Add(row);
                i--;
            }

            // move asset-field to rows
            PackedSplitField assetType = null;
            for (int i = 0; i < package.Filters.Count; i++)
            {
                var filter = package.Filters[i];
                if (filter.Id == AssetId)
                {
                    package.Filters.Remove(filter);
                    package.Rows.Add(filter);
                    i--;
                }
                else if (filter.Id == AssetTypeId)
                {
                    // An existing asset type filter is reused, but its member selection is
                    // replaced below.
                    assetType = filter;
                    package.Filters.Remove(filter);
                    i--;
                }
            }
            if (assetType == null)
            {
                assetType = new PackedSplitField(AssetTypeId);
            }
            // Selection is reset to exactly one member so only assets of that type come back.
            assetType.IncludeAll = false;
            assetType.IncludedMembers.Clear();
            assetType.IncludedMembers.Add(new PackedMemberField(AssetTypeFieldId));
            package.Filters.Add(assetType);

            package.Rows.Add(new PackedSplitField(ReidId));

            // Stored before sending, so the reply cannot arrive while the id is still unknown.
            assetPackageId = package.RequestId;

            ClientConnection.Connection.Send(package);
        }

        /// <summary>
        /// Checks columns, rows and filters, because createAssetPackage can move the asset field
        /// out of any of them.
        /// </summary>
        private bool findAssetField(DataManager dataManager)
        {
            foreach (var col in dataManager.Cols)
            {
                if (col.Id == AssetId) return true;
            }
            foreach (var row in dataManager.Rows)
            {
                if (row.Id == AssetId) return true;
            }
            foreach (var filter in dataManager.Filters)
            {
                if (filter.Id == AssetId) return true;
            }
            return false;
        }

        /// <summary>
        /// Starts a full rebuild: controls are disabled and the dictionaries are cleared, and the
        /// asset request is sent only if the active tab uses the asset field at all.
        /// </summary>
        private void checkManager()
        {
            if (running) return;
            // Without the mapping, replies could not be grouped by report, so the rebuild waits
            // for ProcessReportsPackage.
            if (reidReports == null) return;

            actionCreate.Enabled = false;
            cbAll.Enabled = false;
            infoStatus.Text = "Fetching assets..";
            reports = new Dictionary<string, List<AssetReportAsset>>();
            reportControls = new Dictionary<string, ListViewItem>();
            listView1.Items.Clear();
            var dataManager = TabPanel.MainInstance.ActiveTab.Manager;
            if (!findAssetField(dataManager))
            {
                infoStatus.Text = "Asset not found.";
                return;
            }
            createAssetPackage(dataManager);
        }

        private AssetReport getRepotFromReid(string reid)
        {
            if (reidReports.ContainsKey(reid))
                return reidReports[reid];
            return null;
        }

        /// <summary>
        /// Each row supplies an asset at row dimension 0 and its reid at dimension 1, which matches
        /// the row order built in createAssetPackage; assets whose reid has no mapped report are
        /// left out.
        /// </summary>
        private void processAssetPackage(DataTable table)
        { 
            SplitItem assetSplitField = CubeStructure.Structure.GetField(AssetId).Clone() as SplitItem;
            SplitItem reidSplitField = CubeStructure.Structure.GetField(ReidId).Clone() as SplitItem;
            for (int i = 0; i < table.RowDim.IndexCount; i++)
            {
                // Each asset item is looked up on its own clone of the field to get its display
                // name.
                uint assetId = table.RowDim[0, i].Item;
                MemberField assetMemberField = assetSplitField.GetMember(assetId);
                string assetReId = reidSplitField.GetMember(table.RowDim[1, i].Item).Name;
                AssetReport assetReport = getRepotFromReid(assetReId);
                var reportFilepath = assetReport?.ReportName;
                if (reportFilepath != null)
                {
                    if (!reports.ContainsKey(reportFilepath))
                    {
                        reports.Add(reportFilepath, new List<AssetReportAsset>());
                    }
                    reports[reportFilepath].Add(new AssetReportAsset(assetId, assetMemberField.Name, assetReId, assetReport.RelativeFilePath));
                }
            }
            // update list
            foreach (var item in reports)
            {
                string assetnames = "";
                foreach (var asset in item.Value)
                {
                    assetnames += string.Format("{0}; ", asset.Name);
                }
                // Removes the trailing separator, turning "A; B; " into "A; B"; each group holds
                // at least one asset, so the string is never shorter than two characters.
                assetnames = assetnames.Substring(0, assetnames.Length - 2);
                var newItem = new ListViewItem(new[] { "", item.Key, assetnames }) { Checked = true };
                listView1.Items.Add(newItem);
                reportControls.Add(item.Key, newItem);
            }
            listView1.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            listView1.Columns[2].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            // Shows reports found over rows returned, for example "3/10" when ten assets map to
            // three reports.
            infoAssets.Text = string.Format("{0}/{1}", reports.Count, table.RowDim.IndexCount);
            if (reports.Count <= 0)
            {
                infoStatus.Text = "No reports available..";
                return;
            }

            infoStatus.Text = "Ready!";
            actionCreate.Enabled = true;
            cbAll.Enabled = true;
            cbAll.Checked = true;
        }

        private void setStatusSafe(string message)
        {
            infoStatus.Text = message;
        }

        /// <summary>
        /// Invoke waits until the form thread has applied the text, so status updates from the
        /// worker or network thread arrive in order.
        /// </summary>
        private void setStatus(string message)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => setStatusSafe(message)));
            }
            else 
            { 
                setStatusSafe(message);
            }
        }

        /// <summary>
        /// Decompresses the content unless the package says it stays compressed, writes it into the
        /// system temp folder under a name that does not clash, records it for a later copy, and
        /// opens it when open mode is chosen.
        /// </summary>
        private void ProcessFile(FileRequestResponsePackage package)
        {
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            
            var bArray = package.KeepCompressed ? package.FileContent : SevenZipHelper.Decompress(package.FileContent);

            // The leading 21 characters of the relative path are cut off before taking the file
            // name.
            var filename = Path.GetFileName(package.FileRelativePath.Substring(21));
            var filePath = Path.Combine(Path.GetTempPath(), filename);
            int counter = 1;
            // With "report.pdf" already present, counter 1 gives "report(1).pdf", then
            // "report(2).pdf", and so on until a free name is found.
            while (File.Exists(filePath))
            {
                filePath = getNextName(Path.GetTempPath(), filename, counter);
                counter++;
            }
            File.WriteAllBytes(filePath, bArray);
            _files?.Add(new AssetReportFileInfo(filename, new FileInfo(filePath)));
            if (rbOpen.Checked)
            {
                openTempFile(filePath);
            }            
        }

        private string getNextName(string rootPath, string fileName, int index)
        {
            // Treats the last four characters as the extension, so "report.pdf" with index 2
            // becomes "report(2).pdf" in rootPath.
            string pre = fileName.Substring(0, fileName.Length - 4);
            return Path.Combine(rootPath, String.Format("{0}({1}){2}",pre,index, fileName.Substring(fileName.Length-4)));
        }

        private void openTempFile(string filename)
        {
            FileInfo info = new FileInfo(filename);
            if (info.Exists)
            {
                Process.Start(info.FullName);
            }
        }

        /// <summary>
        /// Copies every recorded temp file into reportFolder with the same clash-free naming, then
        /// opens that folder.
        /// </summary>
        private void copyTempFiles()
        {
            if (!Directory.Exists(reportFolder))
            {
                Directory.CreateDirectory(reportFolder);
            }
            foreach (var file in _files)
            {
                string targetFilePath = Path.Combine(reportFolder, file.OriginalName);
                int counter = 1;
                while (File.Exists(targetFilePath))
                {
                    targetFilePath = getNextName(reportFolder, file.OriginalName, counter);
                    counter++;
                }
                // The copy uses the name as sent by the server, not the temp name, so a temp file
                // renamed to "x(1).pdf" can land as "x.pdf".
                File.Copy(file.SourceFileInfo.FullName, targetFilePath);
            }
            Process.Start(reportFolder);
            
        }

        /// <summary>
        /// Builds the static mapping and then starts the asset rebuild; when the server lists one
        /// reid more than once, the first report wins.
        /// </summary>
        private void ProcessReportsPackage(AssetReportMappingRequestResponsePackage package)
        {
            reidReports = new Dictionary<string, AssetReport>();
            foreach (var report in package.AssetReportsAvailable)
            {
                if (!reidReports.ContainsKey(report.AssetReId))
                {
                    reidReports.Add(report.AssetReId, report);
                }
            }
            checkManager();
        }

        /// <summary>
        /// Handles replies from the shared connection: the asset table, file contents and the
        /// report mapping; other package types are ignored.
        /// </summary>
        private void Connection_PackageReceived(CubePackage package)
        {
            if (package is TableDataPackage)
            {
                TableDataPackage dataPackage = package as TableDataPackage;
                // Only the reply to this dialog's latest asset request is processed; older or
                // foreign table replies fall through.
                if (dataPackage != null && dataPackage.RequestId == assetPackageId)
                {
                    setStatus("Processing assets..");

                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(() => processAssetPackage(dataPackage.DataTable)));
                    }
                    else 
                    { 
                        processAssetPackage(dataPackage.DataTable);
                    }
                    return;
                }
            }

            if (package is FileRequestResponsePackage)
            {
                var filePackage = package as FileRequestResponsePackage;
                if (filePackage != null)
                {
                    // ProcessFile runs on the calling thread before the counter is raised, so the
                    // file is already written when the last reply triggers the copy.
                    ProcessFile(filePackage);
                    filesDownloaded++;
                    setStatus($"Downloading files ({filesDownloaded}/{filesToDownload})");
                    // Completion is detected by count, so the copy and close happen once, after
                    // the reply that brings filesDownloaded up to filesToDownload.
                    if (filesDownloaded == filesToDownload)
                    {
                        if (rbDownload.Checked)
                        {
                            copyTempFiles();
                        }
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(Close));
                        }
                        else
                        {
                            Close();
                        }
                    }

                    return;
                }
            }

            if (package is AssetReportMappingRequestResponsePackage)
            {
                var reportPackage = package as AssetReportMappingRequestResponsePackage;
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => ProcessReportsPackage(reportPackage)));
                }
                else
                {
                    ProcessReportsPackage(reportPackage);
                }

                return;
            }
        }

        /// <summary>
        /// Runs on the worker thread started by actionCreate_Click; the checked entries are read
        /// through the form thread and one request is sent per entry.
        /// </summary>
        private void DownloadFiles()
        {
            setStatus("Downloading files");
            var files = getSelectedReports();
            // Set before any request goes out, so a fast reply compares against the final total.
            filesToDownload = files.Count;
            foreach (var file in files)
            {
                ClientConnection.Connection.Send(new FileRequestPackage() { FileRelativePath = file});
            }
            setStatus($"Downloading files ({filesDownloaded}/{filesToDownload})");
        }

        private delegate List<string> GetSelectedReportsSafeHandle();
        /// <summary>
        /// Must run on the form thread because it reads list item check states; each checked report
        /// contributes the relative path stored with its first asset.
        /// </summary>
        private List<string> GetSelectedReportsSafe()
        {
            List<string> files = new List<string>();
            foreach (var item in reports)
            {
                if (reportControls[item.Key].Checked)
                {
                    files.Add(item.Value[0].Report);
                }
            }
            return files;
        }
        private List<string> getSelectedReports()
        {
            if (InvokeRequired)
            {
                // Invoke returns the delegate's result as object, so the list is cast back.
                return (List<string>)Invoke(new GetSelectedReportsSafeHandle(GetSelectedReportsSafe));
            }
            return GetSelectedReportsSafe();
        }

        private void run()
        {            
            DownloadFiles();
        }

        /// <summary>
        /// Resets the counters and the file list for a fresh run, locks the controls so the mode
        /// and selection cannot change mid-download, and moves the requests off the UI thread.
        /// </summary>
        private void actionCreate_Click(object sender, EventArgs e)
        {
            running = true;
            filesToDownload = 0;
            filesDownloaded = 0;
            _files = new List<AssetReportFileInfo>();
            actionCreate.Enabled = false;
            rbOpen.Enabled = false;
            rbDownload.Enabled = false;
            button1.Enabled = false;
            cbAll.Enabled = false;
            Thread thread = new Thread(() => run())
            {
                Name = "ValuationTool"
            };

            thread.Start();
        }

        /// <summary>
        /// Download mode is selected even when the folder dialog is cancelled, in which case the
        /// folder is left unchanged.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                infoPath.Text = this.reportFolder = dialog.SelectedPath;
            }
            rbDownload.Checked = true;
        }

        /// <summary>
        /// Sets every report entry to the box's state and flips the label to the opposite action.
        /// </summary>
        private void cbAll_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAll.Checked)
            {
                infoAll.Text = "Uncheck all";
                foreach (var control in reports)
                {
                    reportControls[control.Key].Checked = true;
                }
            }
            else
            {
                infoAll.Text = "Check all";
                foreach (var control in reports)
                {
                    reportControls[control.Key].Checked = false;
                }
            }
        }
    }
}
