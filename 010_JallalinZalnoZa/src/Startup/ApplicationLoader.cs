/*
 * Runs the client from login to the main window as a chain of steps, each one started by the
 * handler of the step before it. Start shows the login form and Login sends the credentials from a
 * pool thread. Server packages come in through connection_PackageReceived, which moves them onto
 * the UI thread with the hidden invoker control before Handle dispatches them. Handle acts on a
 * package only when CurrentStep (and loginPending, for logins) shows it is expected, so a stray
 * answer cannot move the sequence on. The version answer leads through the update, licence
 * agreement and file sync steps in turn; loadStructure then waits for the structure's index and
 * extensions before it shows ClientForm.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CubeBrowserConfig;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui.Asset_Report;
using Jallalin.ZalnoZa.Gui.Help;
using Jallalin.ZalnoZa.Properties;
using SevenZip.Compression.LZMA;
using WelleLia.FileControl;
using SystemMessage = WelleLia.CubeBrowser.Package.SystemMessage;
using VersionUpdatePackage = WelleLia.CubeBrowser.Package.VersionUpdatePackage;
using VersionValidation = WelleLia.CubeBrowser.Package.VersionValidation;

namespace Jallalin.ZalnoZa.Startup
{
    /// <summary>
    /// The start-up sequence. Program.Main runs the message loop with no main form, so the loader
    /// shows every form in turn and ends the application when the user leaves it:
    /// login (ForgotPassword and RegisterKeyForm from there) → CubeSelector when the licence holds
    /// more than one cube → version check (VersionVerifyPackage) → UpdateDialog when the server
    /// reports a new version → licence agreement when the server asks for it → synced files
    /// (FilesSyncOptionalForm for the optional ones) → cube structure → ClientForm.
    /// The server's answers arrive on the network thread and are handled on the UI thread.
    /// </summary>
    internal class ApplicationLoader
    {
        /// <summary>
        /// CurrentStep holds the step the loader is waiting in; Handle checks it, so a
        /// VersionUpdatePackage counts only during VersionCheck and a FileUpdatePackage only during
        /// Update.
        /// </summary>
        internal enum Step
        {
            Login,
            SelectCube,
            VersionCheck,
            Update,
            LicenseAgreement,
            FilesSync,
            Structure,
            MainWindow
        }

        /// <summary>
        /// The shared connection; Start subscribes to its PackageReceived, and the exit handler
        /// reads its Status.
        /// </summary>
        private readonly ClientConnection connection = ClientConnection.Connection;
        /// <summary>
        /// Never shown; it serves only to post network-thread callbacks back to the UI thread.
        /// </summary>
        private readonly Control invoker = new Control();
        private string username;
        private CubeSelector cubeSelector;
        private UpdateDialog updateDialog;
        private Gui.MoreInfoForm moreInfoForm;
        /// <summary>
        /// Stops showMainWindow from running twice, because structure_IndexChanged is called
        /// directly and also from the event.
        /// </summary>
        private bool structureReady;
        /// <summary>
        /// Set by Login and cleared by the first LoginResponsePackage, so any later login answer,
        /// such as the one for ForgotPassword's Guest login, is ignored.
        /// </summary>
        private bool loginPending;

        internal Step CurrentStep { get; private set; }

        internal LoginForm LoginForm { get; private set; }

        internal ClientForm MainWindow { get; private set; }

        /// <summary>
        /// The handle is created here, so the loader has to be built on the UI thread, before Start
        /// is called.
        /// </summary>
        public ApplicationLoader()
        {
            // The handle makes BeginInvoke on this control run on the thread that built the loader.
            var handle = invoker.Handle;
        }

        public void Start()
        {
            // Both handlers are attached before the login form appears, so no early answer is
            // missed.
            Application.ApplicationExit += Application_ApplicationExit;
            connection.PackageReceived += connection_PackageReceived;

            CurrentStep = Step.Login;
            LoginForm = new LoginForm(ConfigurationBrowser.LastUsername);
            LoginForm.LoginRequested += Login;
            LoginForm.Show();
        }

        /// <summary>
        /// Connects and logs in; the answer (LoginResponsePackage) comes through PackageReceived.
        /// Connecting blocks, so it runs off the UI thread.
        /// </summary>
        internal void Login(string user, string password)
        {
            // Kept for loggedIn, which stores it as the last username, and for RegisterKeyForm.
            username = user;
            loginPending = true;
            CurrentStep = Step.Login;
            // A former attempt (or the Guest login of ForgotPassword) may have filled the licence.
            UserLicense.Instance.Dispose();
            UserLicense.Instance.Username = user;
            UserLicense.Instance.Password = password;
            Task.Run(() => connection.Login(user, password));
        }

        private void connection_PackageReceived(WelleLia.CubeBrowser.Package.CubePackage package)
        {
            // On the network thread the call posts itself to the UI thread and returns; the posted
            // call then sees InvokeRequired false and goes on.
            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(new ReceiveHandler(connection_PackageReceived), package);
                return;
            }

            // Any exception in a step is reported and shown, and it ends the application, since
            // there is no main form to fall back to.
            try
            {
                Handle(package);
            }
            catch (Exception ex)
            {
                ErrorCatcher.FeedBackException(ex, "Start-up", true);
                MessageBox.Show("The application could not be started: " + ex.Message);
                Application.Exit();
            }
        }

        internal void Handle(WelleLia.CubeBrowser.Package.CubePackage package)
        {
            // Only the answer to this loader's login counts; ForgotPassword logs in as Guest itself.
            if (package is LoginResponsePackage && loginPending)
            {
                loginPending = false;
                loginAnswered((LoginResponsePackage)package);
            }
            else if (package is VersionUpdatePackage && CurrentStep == Step.VersionCheck)
            {
                // The selector, if one is open, closes when its version answer arrives.
                cubeSelector?.SoftClose();
                versionChecked((VersionUpdatePackage)package);
            }
            else if (package is FileUpdatePackage && CurrentStep == Step.Update)
            {
                updateDownloaded();
            }
            else if (package is MessagePackage)
            {
                // Messages and throw-outs are handled in any step.
                MessageBox.Show(((MessagePackage)package).Message, "Message from the server");
            }
            else if (package is ThrowOutPackage)
            {
                MessageBox.Show("You have been logged out: your user has logged in from another place.", "Logged out");
                Application.Exit();
            }
            else if (package is Package.MoreInfoPackage && CurrentStep == Step.MainWindow)
            {
                // One window shows the latest field information the server sent.
                if (moreInfoForm == null || moreInfoForm.IsDisposed)
                {
                    moreInfoForm = new Gui.MoreInfoForm((Package.MoreInfoPackage)package);
                    moreInfoForm.Show(MainWindow);
                }
                else
                {
                    moreInfoForm.ChangeInfo((Package.MoreInfoPackage)package);
                }
            }
            else if (package is DisconnectPackage && CurrentStep == Step.MainWindow)
            {
                MessageBox.Show("The server has closed the connection.", "Disconnected");
            }
        }

        private void loginAnswered(LoginResponsePackage response)
        {
            // PasswordExpired still lets the user in, and loggedIn warns about it; every result
            // not listed here falls to the unreachable-server message.
            switch (response.Result)
            {
                case AuthenticationResult.Accepted:
                case AuthenticationResult.PasswordExpired:
                    loggedIn();
                    break;
                case AuthenticationResult.Failed:
                    LoginForm.ShowMessage("Wrong username or password.");
                    break;
                case AuthenticationResult.AllreadyLoggedIn:
                    LoginForm.ShowMessage("This user is already logged in.");
                    break;
                case AuthenticationResult.AccountNotActive:
                    LoginForm.ShowMessage("Your account is not active. Register the key you have received.");
                    // The key form opens beside the login form, which stays open.
                    new RegisterKeyForm(username).Show();
                    break;
                default:
                    LoginForm.ShowMessage("The server could not be reached.");
                    break;
            }
        }

        private void loggedIn()
        {
            ConfigurationBrowser.LastUsername = username;
            try
            {
                ConfigurationBrowser.Save();
            }
            catch (Exception)
            {
                // The last username is only a convenience.
            }

            var cubes = UserLicense.Instance.Cubes;
            // With no cube the login form stays open and CurrentStep stays Login.
            if (cubes == null || cubes.Count == 0)
            {
                LoginForm.ShowMessage("Your license does not include any cube.");
                return;
            }

            if (UserLicense.Instance.DidPasswordExpire)
            {
                MessageBox.Show("Your password has expired. Please change it.", "Password expired");
            }

            LoginForm.SoftClose();
            // A single cube skips the selector and is made active straight away.
            if (cubes.Count == 1)
            {
                CurrentStep = Step.VersionCheck;
                UserLicense.Instance.ActiveCube = cubes[0];
                connection.Send(new VersionVerifyPackage(UserLicense.Instance.ActiveCube));
            }
            else
            {
                // CubeSelector sends the version check itself; its answer closes it.
                CurrentStep = Step.VersionCheck;
                cubeSelector = new CubeSelector();
                cubeSelector.Show();
            }
        }

        private void versionChecked(VersionUpdatePackage package)
        {
            var license = UserLicense.Instance;
            license.UpdatePackage = package;
            license.DaysLeftPassExpiration = package.DaysLeftPassExpiration;
            license.ActiveCube.LastUpdated = package.CubeVersion;
            AboutForm.AboutText = package.AboutText;
            // Only messages newer than the last one dismissed are kept: with
            // LastShownMessageVersion "2.4", the message "2.4.1" is kept and "2.4" is not.
            license.RecentSystemMessages = package.SystemMessages
                .Where(m => isNewer(m.Version, General.Default.LastShownMessageVersion)).ToList();

#pragma warning disable 618 // the dialog still reads the application validation
            // The update dialog opens if either the application or the structure validation is
            // anything but Valid.
            bool newVersion = package.ApplicationVersionValidation != VersionValidation.Valid
                              || package.StructureVersionValidation != VersionValidation.Valid;
#pragma warning restore 618
            if (newVersion)
            {
                CurrentStep = Step.Update;
                updateDialog = new UpdateDialog(package);
                // Skipping sets ExitOnClose to false before closing the dialog, then goes on to
                // the licence agreement with the same package.
                updateDialog.Skip += () =>
                {
                    updateDialog.ExitOnClose = false;
                    updateDialog.Close();
                    licenseAgreement(package);
                };
                // The answer, a FileUpdatePackage, reaches updateDownloaded because CurrentStep is
                // still Update.
                updateDialog.GoUpdate += () => connection.Send(new RequestUpdatePackage());
                updateDialog.Show();
                return;
            }

            licenseAgreement(package);
        }

        /// <summary>
        /// The downloaded files are in ToInstall (FileUpdatePackage wrote them); the update program
        /// the server sends along installs them once this process has ended.
        /// </summary>
        private void updateDownloaded()
        {
            var updater = Path.Combine(Application.StartupPath, "ZalnoZaUpdate.exe");
            if (File.Exists(updater))
                Process.Start(updater);
            else
                MessageBox.Show("The update has been downloaded and is installed at the next start.", "Update");
            // ExitOnClose is set to true here, the opposite of the Skip path, and the application
            // then ends.
            updateDialog.ExitOnClose = true;
            Application.Exit();
        }

        private void licenseAgreement(VersionUpdatePackage package)
        {
            // The agreement form is shown only when the licence version is not Valid and there is
            // agreement text; otherwise the sequence goes straight to file sync.
            if (package.LicenseVersionValidation != VersionValidation.Valid && !string.IsNullOrEmpty(package.LicenseAgreement))
            {
                CurrentStep = Step.LicenseAgreement;
                var form = new LicenseAgreementForm(package.LicenseAgreement);
                form.LicenseAgreementAccepted += () =>
                {
                    // The acceptance is sent before file sync starts.
                    connection.Send(new AcceptLicensePackage());
                    syncFiles(package);
                };
                form.Show();
                return;
            }

            syncFiles(package);
        }

        /// <summary>
        /// Writes the files the server sends that differ from the ones on disk, under
        /// UserData\SystemFiles\&lt;user&gt;\ (templates go to its Templates folder). Mandatory files
        /// are always written; the others only if the user keeps them selected.
        /// </summary>
        private void syncFiles(VersionUpdatePackage package)
        {
            CurrentStep = Step.FilesSync;
            // Null collections from the server are treated as empty.
            var files = package.FilesSync ?? new Dictionary<string, byte[]>();
            var mandatory = package.MandatoryFilesSync ?? new List<string>();
            var compressed = package.CompressedFilesSync ?? new List<string>();

            var changed = new List<KeyValuePair<string, byte[]>>();
            foreach (var file in files)
            {
                // Names that syncedFilePath rejects are skipped and never written.
                var path = syncedFilePath(file.Key);
                if (path == null)
                    continue;
                // Compressed files are decompressed first, so the comparison with the file on disk
                // uses the decompressed bytes.
                var content = compressed.Contains(file.Key) ? SevenZipHelper.Decompress(file.Value) : file.Value;
                // A file is queued only when it is missing on disk or its bytes differ.
                if (!File.Exists(path) || !File.ReadAllBytes(path).SequenceEqual(content))
                    changed.Add(new KeyValuePair<string, byte[]>(path, content));
            }

            // A changed file is optional unless some mandatory name maps to the same full path;
            // both sides pass through syncedFilePath, so "a/b" and "a\b" match.
            var optional = changed.Where(f => !mandatory.Any(m => syncedFilePath(m) == f.Key)).ToList();
            bool syncOptional = true;
            // With no optional changes, or with the setting off, syncOptional stays true and every
            // changed file is written without asking.
            if (optional.Count > 0 && General.Default.ShowDownloadWindowAtStartup)
            {
                // The form is given the number of optional files and their total size in bytes.
                var form = new FilesSyncOptionalForm(optional.Count, optional.Sum(f => f.Value.Length));
                form.ShowDialog();
                syncOptional = form.SyncTemplates;
            }

            foreach (var file in changed)
            {
                // The pairs in optional are the same ones held in changed, so Contains finds them.
                if (!syncOptional && optional.Contains(file))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
                File.WriteAllBytes(file.Key, file.Value);
            }

            // Loading starts only after all writes have finished, since the writes are
            // synchronous.
            loadStructure();
        }

        private string syncedFilePath(string name)
        {
            // Both separators are split on and empty parts are dropped, so "Templates//x.xml"
            // becomes Templates, x.xml; a name with any ".." part, such as "a\..\b", returns null.
            var parts = name.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Contains(".."))
                return null;
            // This reads the licence Username that Login set.
            var folder = FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username);
            return Path.Combine(folder, Path.Combine(parts));
        }

        /// <summary>
        /// The structure must be complete (index and extensions) before any DataManager is made.
        /// </summary>
        private void loadStructure()
        {
            CurrentStep = Step.Structure;
            // Reset so that the readiness check below starts over for this load.
            structureReady = false;
            // Asked first, so the list is in before the main window's tab panel reads its fact sheets.
            AssetReportWindow.RequestReports();
            CubeStructure.LoadStructure();
            CubeStructure.Structure.IndexChanged += structure_IndexChanged;
            // The answer may have come before the handler was attached.
            structure_IndexChanged();
        }

        private void structure_IndexChanged()
        {
            if (invoker.InvokeRequired)
            {
                invoker.BeginInvoke(new MethodInvoker(structure_IndexChanged));
                return;
            }

            var structure = CubeStructure.Structure;
            // Returns until both the index and the extensions are loaded; once structureReady is
            // set, later calls do nothing.
            if (structureReady || !structure.IsLoaded || !structure.ExtensionsIsLoaded)
                return;

            structureReady = true;
            // Detached once ready; custom calculated items are loaded before the main window is
            // built.
            structure.IndexChanged -= structure_IndexChanged;
            CubeStructure.LoadCustomCalculatedItems();
            showMainWindow();
        }

        private void showMainWindow()
        {
            // The image and design libraries are loaded before ClientForm is constructed.
            ImageLibrary.LoadLibrary();
            DesignLibrary.LoadLibrary();

            CurrentStep = Step.MainWindow;
            MainWindow = new ClientForm();
            MainWindow.Show();

            // RecentSystemMessages is filled by versionChecked, so this form shows only messages
            // that passed isNewer.
            if (UserLicense.Instance.RecentSystemMessages != null && UserLicense.Instance.RecentSystemMessages.Count > 0)
            {
                new SystemMessageForm().Show(MainWindow);
            }
        }

        /// <summary>
        /// True when version a ("2.5.1") is above version b; parts that are not numbers count as 0.
        /// </summary>
        private static bool isNewer(string a, string b)
        {
            // Parts are compared from the left and a missing part counts as 0: "2.10" against
            // "2.9" is true (10 > 9), and "2.5" against "2.5.0" is false, since all parts are
            // equal.
            int[] pa = versionParts(a), pb = versionParts(b);
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                int x = i < pa.Length ? pa[i] : 0, y = i < pb.Length ? pb[i] : 0;
                if (x != y)
                    return x > y;
            }
            return false;
        }

        private static int[] versionParts(string version)
        {
            // A null version becomes "", which gives [0]; "2.x" gives [2, 0].
            return (version ?? string.Empty).Split('.').Select(p => int.TryParse(p, out int n) ? n : 0).ToArray();
        }

        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            try
            {
                // All the groups share one try, so a failure on one group stops the later ones
                // from being saved and is reported.
                Settings.Default.Save();
                General.Default.Save();
                Chart.Default.Save();
                Table.Default.Save();
                MapSettings.Default.Save();
                Exporter.Default.Save();
                Properties.ExcelExporter.Default.Save();
            }
            catch (Exception ex)
            {
                ErrorCatcher.FeedBackException(ex, "Saving settings");
            }

            // DisconnectPackage is sent only while the connection still reports LoggedIn.
            if (connection.Status == ConnectionStatus.LoggedIn)
                connection.Send(new DisconnectPackage());
        }
    }
}
