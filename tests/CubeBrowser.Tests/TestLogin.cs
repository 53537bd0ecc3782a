using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CoreApiServer;
using CubeBrowserConfig;
using CubeServer;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Controls.TabElements;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Startup;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests
{
    /// <summary>
    /// The stand-in servers and the login every test class of the process shares: the program's
    /// ClientConnection and main window exist once a process. The servers start on free ports at
    /// first use and run until the process ends.
    /// </summary>
    internal static class TestLogin
    {
        private static DataServer server;
        private static WebApiServer webApi;
        private static ApplicationLoader loader;
        private static CubeStructure structure;
        private static int port;

        public static DataServer Server
        {
            get
            {
                if (server == null)
                {
                    server = new DataServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData"));
                    port = server.Start(0);
                }
                return server;
            }
        }

        /// <summary>The web API stand-in, with the program's CoreApiURL pointed at it.</summary>
        public static WebApiServer StartWebApi()
        {
            if (webApi == null)
            {
                webApi = new WebApiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CoreApiData"));
                Settings.Default["CoreApiURL"] = "http://127.0.0.1:" + webApi.Start(0) + "/";
            }
            return webApi;
        }

        /// <summary>Points the server list at the stand-in (other tests may have changed it).</summary>
        public static void PointAtServer()
        {
            var started = Server;
            if (!ConfigurationBrowser.Loaded)
                ConfigurationBrowser.Load();
            ConfigurationBrowser.ServerList.Clear();
            ConfigurationBrowser.ServerList.Add("127.0.0.1:" + port);
        }

        /// <summary>Logs in through ClientConnection and returns the server's answer.</summary>
        public static AuthenticationResult Login(string user, string password)
        {
            WaitForTabs();
            PointAtServer();
            AuthenticationResult? result = null;
            ReceiveHandler handler = p =>
            {
                if (p is LoginResponsePackage)
                    result = ((LoginResponsePackage)p).Result;
            };
            ClientConnection.Connection.PackageReceived += handler;
            try
            {
                ClientConnection.Connection.Login(user, password);
                Wait(() => result != null);
            }
            finally
            {
                ClientConnection.Connection.PackageReceived -= handler;
            }
            return result.Value;
        }

        /// <summary>
        /// Logged in as demo with the licence's one cube active (as the loader leaves it); logs in
        /// again when a test has closed the connection.
        /// </summary>
        public static void LogIn()
        {
            if (ClientConnection.Connection.Status != ConnectionStatus.LoggedIn || UserLicense.Instance.ActiveCube == null)
            {
                Assert.AreEqual(AuthenticationResult.Accepted, Login("demo", "demo"));
                UserLicense.Instance.Username = "demo";
                UserLicense.Instance.Password = "demo";
                UserLicense.Instance.ActiveCube = UserLicense.Instance.Cubes.Single();
                UserLicense.Instance.ActiveCube.LastUpdated = Server.Cube.Version;
            }
        }

        /// <summary>
        /// What the optional-files form offered at the first start (its checkbox text); null if no
        /// form came.
        /// </summary>
        public static string OptionalFilesOffered { get; private set; }

        /// <summary>
        /// Runs start-up steps, declining the optional synced files offered meanwhile (so new tabs
        /// stay plain); returns what the form offered, or null.
        /// </summary>
        public static string DecliningOptionalFiles(Action steps)
        {
            string offered = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<FilesSyncOptionalForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    var files = (CheckBox)form.Controls["templatesCheckBox"];
                    offered = files.Text;
                    files.Checked = false;
                    form.Close();
                };
                timer.Start();
                steps();
            }
            return offered;
        }

        /// <summary>The tab the main window opened with (others' new tabs may move ahead of it).</summary>
        public static TabBase FirstTab { get; private set; }

        /// <summary>
        /// The program started once a process: login form, then the main window. Later calls put
        /// its cube structure back and log in again if a test has closed the connection.
        /// </summary>
        public static ApplicationLoader StartProgram()
        {
            if (loader == null)
            {
                StartWebApi();
                PointAtServer();
                loader = new ApplicationLoader();
                loader.Start();
                OptionalFilesOffered = DecliningOptionalFiles(() =>
                {
                    loader.Login("demo", "demo");
                    Wait(() => loader.CurrentStep == ApplicationLoader.Step.MainWindow);
                });
                structure = CubeStructure.Structure;
                FirstTab = TabPanel.MainInstance.Tabs.First();
            }
            // Other tests load structures of their own; the main window's tabs hold this one.
            typeof(CubeStructure).GetProperty("Structure").SetValue(null, structure);
            LogIn();
            WaitForTabs();
            return loader;
        }

        /// <summary>
        /// Waits until no tab waits for its data: a tab's replies, and the calculations they start, run
        /// on the network thread, so a test changes or closes a tab, and the next test begins, only after
        /// them. (A tab can stay Loading with its data in, when the calculation found nothing to do.)
        /// </summary>
        public static void WaitForTabs()
        {
            Wait(() => TabPanel.MainInstance == null || TabPanel.MainInstance.Tabs.All(t => t.Manager.Status != DataManagerStatus.Loading || t.Manager.InputDataRequest == null || t.Manager.InputDataRequest.Done));
        }

        /// <summary>
        /// Waits (up to 20 s) until done() holds, running this thread's messages meanwhile (the
        /// program hands the server's answers to the UI thread).
        /// </summary>
        public static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 800 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            Assert.IsTrue(done(), "timed out");
        }
    }
}
