using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CubeBrowserConfig;
using CubeServer;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.Startup;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Startup
{
    /// <summary>
    /// The start-up sequence of ApplicationLoader against the stand-in data server: the login form,
    /// then (one cube: no selector) the version check, the structure and the main window.
    /// </summary>
    [TestClass]
    public class ApplicationLoaderTests
    {
        private static DataServer server;

        [ClassInitialize]
        public static void StartServer(TestContext context)
        {
            server = new DataServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CubeData"));
            int port = server.Start(0);
            ConfigurationBrowser.Load();
            ConfigurationBrowser.ServerList.Clear();
            ConfigurationBrowser.ServerList.Add("127.0.0.1:" + port);
        }

        [ClassCleanup]
        public static void StopServer()
        {
            server.Stop();
        }

        /// <summary>
        /// Runs the message loop of this thread until done() holds; the loader handles the
        /// server's answers through it.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            Assert.IsTrue(done(), "timed out");
        }

        [TestMethod]
        public void LoginLeadsToTheMainWindowWithTabsAndFieldList()
        {
            var loader = new ApplicationLoader();
            loader.Start();
            Assert.AreEqual(ApplicationLoader.Step.Login, loader.CurrentStep);
            Assert.IsTrue(loader.LoginForm.Visible);

            loader.Login("demo", "demo");
            Pump(() => loader.CurrentStep == ApplicationLoader.Step.MainWindow);

            Assert.IsTrue(loader.LoginForm.IsDisposed, "the login form closes once logged in");
            Assert.AreSame(loader.MainWindow, ClientForm.MainInstance);
            Assert.AreSame(loader.MainWindow, TabPanel.MainInstance.Parent);
            Assert.AreSame(loader.MainWindow, ToolPanel.Instance.Parent);
            Assert.AreEqual(1, TabPanel.MainInstance.Tabs.Count);
        }

        [TestMethod]
        public void RefusedLoginStaysAtTheLoginForm()
        {
            var loader = new ApplicationLoader();
            loader.Start();
            loader.Login("demo", "wrong");
            Pump(() => loader.LoginForm.Controls["messageLabel"].Text == "Wrong username or password.");

            Assert.AreEqual(ApplicationLoader.Step.Login, loader.CurrentStep);
            Assert.IsTrue(loader.LoginForm.Visible);
            loader.LoginForm.SoftClose();
        }
    }
}
