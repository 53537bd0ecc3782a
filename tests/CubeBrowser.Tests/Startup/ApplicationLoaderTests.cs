using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.Startup;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.CubeBrowser.Package;
using WelleLia.FileControl;

namespace CubeBrowser.Tests.Startup
{
    /// <summary>
    /// The start-up sequence of ApplicationLoader against the stand-in data server: the login form,
    /// then (one cube: no selector) the version check, the update, the licence agreement, the synced
    /// files, the structure and the main window.
    /// </summary>
    [TestClass]
    public class ApplicationLoaderTests
    {
        [TestMethod]
        public void LoginLeadsToTheMainWindowWithTabsAndFieldList()
        {
            // The first call in the process runs the whole login; later calls return the same
            // loader with its cube structure put back.
            var loader = TestLogin.StartProgram();

            // The main window registers itself as ClientForm's instance and becomes the parent of
            // the tab and tool panels.
            Assert.IsTrue(loader.LoginForm.IsDisposed, "the login form closes once logged in");
            Assert.AreSame(loader.MainWindow, ClientForm.MainInstance);
            Assert.AreSame(loader.MainWindow, TabPanel.MainInstance.Parent);
            Assert.AreSame(loader.MainWindow, ToolPanel.Instance.Parent);
            Assert.IsTrue(TabPanel.MainInstance.Tabs.Count > 0, "the first tab is made");
        }

        [TestMethod]
        public void StartWritesTheMandatorySyncedFilesAndOffersTheOptionalOnes()
        {
            // The optional-files offer is captured only at the first start, so this call makes
            // sure that start has happened.
            TestLogin.StartProgram();
            var folder = FilePath.CombineUserData("SystemFiles", "demo");

            // This is the checkbox text recorded by DecliningOptionalFiles during that first
            // start.
            StringAssert.StartsWith(TestLogin.OptionalFilesOffered, "1 template (");
            Assert.IsTrue(File.Exists(Path.Combine(folder, "Units", "1.unt")), "the units file is mandatory");
            // The template was declined because DecliningOptionalFiles unticks the checkbox before
            // closing the form.
            Assert.IsFalse(File.Exists(Path.Combine(folder, "Templates", "cbdef_1.red")), "the declined template is not written");
        }

        [TestMethod]
        public void UpdateNowDownloadsTheUpdateFiles()
        {
            // This makes sure the shared program is running before a second loader starts.
            TestLogin.StartProgram();
            // The server's version is one this client (with no vs.bin) has not got.
            var cube = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData", "cube.txt");
            var shipped = File.ReadAllText(cube);
            File.WriteAllText(cube, shipped.Replace("UpdateHash=" + new string('0', 64), "UpdateHash=" + new string('1', 64)));
            var toInstall = Path.Combine(Application.StartupPath, "ToInstall");
            var loader = new ApplicationLoader();
            string told = null;
            // The loader ends the program once the update is in; every open form refuses that here.
            FormClosingEventHandler stay = (s, e) => e.Cancel |= e.CloseReason == CloseReason.ApplicationExitCall;
            // Only forms open at this moment get the handler; the update dialog opens later and is
            // dealt with separately.
            var forms = Application.OpenForms.Cast<Form>().ToList();
            forms.ForEach(f => f.FormClosing += stay);
            // A WinForms timer ticks on the UI thread, including inside Wait's DoEvents and modal
            // loops. Every 50 ms it looks for the message box by type name, records its title and
            // closes it, so the click below cannot block.
            var message = new Timer { Interval = 50 };
            message.Tick += (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                told = box.Text;
                box.Close();
            };
            try
            {
                loader.Start();
                loader.Login("demo", "demo");
                // Once the loader reaches the Update step, Single requires exactly one
                // UpdateDialog to be open.
                TestLogin.Wait(() => loader.CurrentStep == ApplicationLoader.Step.Update);
                var dialog = Application.OpenForms.OfType<UpdateDialog>().Single();
                message.Start();
                ((Button)dialog.Controls["btnYes"]).PerformClick();
                TestLogin.Wait(() => told != null);
                // The dialog is not covered by the handler above, so ExitOnClose is cleared before
                // it is closed.
                dialog.ExitOnClose = false;
                dialog.Close();

                // The message title is "Update", and ReadMe.txt in ToInstall matches the server's
                // Update copy byte for byte as text.
                Assert.AreEqual("Update", told);
                Assert.AreEqual(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData", "Update", "ReadMe.txt")),
                    File.ReadAllText(Path.Combine(toInstall, "ReadMe.txt")));
            }
            finally
            {
                // Cleanup order: stop the timer, unhook the handlers, restore cube.txt, then
                // remove ToInstall so later starts find nothing pending.
                message.Dispose();
                forms.ForEach(f => f.FormClosing -= stay);
                File.WriteAllText(cube, shipped);
                if (Directory.Exists(toInstall))
                    Directory.Delete(toInstall, true);
            }
        }

        [TestMethod]
        public void AcceptedLicenceAgreementIsNotAskedAgain()
        {
            TestLogin.StartProgram();
            var licence = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData", "licence.txt");
            var shipped = File.ReadAllText(licence);
            // Adds a semicolon-separated demo agreement line; the form must show its text.
            File.AppendAllText(licence, "demo;agreement;The sample cube is for trying the program only." + Environment.NewLine);
            var loader = new ApplicationLoader();
            VersionUpdatePackage next = null;
            // Keeps the latest VersionUpdatePackage; other packages leave next as it was.
            ReceiveHandler versionAnswer = p => next = p as VersionUpdatePackage ?? next;
            try
            {
                loader.Start();
                loader.Login("demo", "demo");
                TestLogin.Wait(() => loader.CurrentStep == ApplicationLoader.Step.LicenseAgreement);
                var form = Application.OpenForms.OfType<LicenseAgreementForm>().Single();
                Assert.AreEqual("The sample cube is for trying the program only.", form.Controls["infoAgreement"].Text);
                // Accepting leads into the synced-files step, which may show the optional form, so
                // the click runs while that form is being declined.
                TestLogin.DecliningOptionalFiles(() => ((Button)form.Controls["actionAccept"]).PerformClick());
                // Accepting moves straight on to Structure. The following reflection line depends
                // on the private field name structureReady; GetField returns null if it is
                // renamed.
                Assert.AreEqual(ApplicationLoader.Step.Structure, loader.CurrentStep);
                // The first start's main window stays the only one.
                typeof(ApplicationLoader).GetField("structureReady", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(loader, true);

                ClientConnection.Connection.PackageReceived += versionAnswer;
                // Asks the shared connection for the active cube's version status; after
                // acceptance, the answer's licence validation must be Valid.
                ClientConnection.Connection.Send(new VersionVerifyPackage(UserLicense.Instance.ActiveCube));
                TestLogin.Wait(() => next != null);
                Assert.AreEqual(VersionValidation.Valid, next.LicenseVersionValidation);
            }
            finally
            {
                // Unhooks the handler and restores licence.txt; StartProgram then reinstalls the
                // shared structure and logs in again if needed.
                ClientConnection.Connection.PackageReceived -= versionAnswer;
                File.WriteAllText(licence, shipped);
                TestLogin.StartProgram(); // the main window's structure again
            }
        }

        [TestMethod]
        public void RefusedLoginStaysAtTheLoginForm()
        {
            // Only the server list is needed, because a refused login never reaches the main
            // window.
            TestLogin.PointAtServer();
            var loader = new ApplicationLoader();
            loader.Start();
            loader.Login("demo", "wrong");
            // The refusal shows in messageLabel; the loader stays at Login with its form visible.
            TestLogin.Wait(() => loader.LoginForm.Controls["messageLabel"].Text == "Wrong username or password.");

            Assert.AreEqual(ApplicationLoader.Step.Login, loader.CurrentStep);
            Assert.IsTrue(loader.LoginForm.Visible);
            // Closes the login form this test opened.
            loader.LoginForm.SoftClose();
        }
    }
}
