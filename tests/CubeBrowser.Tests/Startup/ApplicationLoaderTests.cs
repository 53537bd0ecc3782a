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
        [TestMethod]
        public void LoginLeadsToTheMainWindowWithTabsAndFieldList()
        {
            var loader = TestLogin.StartProgram();

            Assert.IsTrue(loader.LoginForm.IsDisposed, "the login form closes once logged in");
            Assert.AreSame(loader.MainWindow, ClientForm.MainInstance);
            Assert.AreSame(loader.MainWindow, TabPanel.MainInstance.Parent);
            Assert.AreSame(loader.MainWindow, ToolPanel.Instance.Parent);
            Assert.IsTrue(TabPanel.MainInstance.Tabs.Count > 0, "the first tab is made");
        }

        [TestMethod]
        public void RefusedLoginStaysAtTheLoginForm()
        {
            TestLogin.PointAtServer();
            var loader = new ApplicationLoader();
            loader.Start();
            loader.Login("demo", "wrong");
            TestLogin.Wait(() => loader.LoginForm.Controls["messageLabel"].Text == "Wrong username or password.");

            Assert.AreEqual(ApplicationLoader.Step.Login, loader.CurrentStep);
            Assert.IsTrue(loader.LoginForm.Visible);
            loader.LoginForm.SoftClose();
        }
    }
}
