/*
 * Round-trips ConfigurationBrowser's static settings: it loads, sets each value, saves, and checks
 * Settings.config exists in the test user data folder. It then changes some values in memory and
 * loads again; the saved values must come back, and both server lists must hold exactly one entry
 * each.
 */
using System.IO;
using CubeBrowserConfig;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.SmallParts
{
    [TestClass]
    public class ConfigurationBrowserTests
    {
        [TestMethod]
        public void SaveThenLoadKeepsSettings()
        {
            ConfigurationBrowser.Load();
            ConfigurationBrowser.HttpProtocol = true;
            ConfigurationBrowser.HttpServer = "127.0.0.1:8080";
            ConfigurationBrowser.ProxyType = "Http11";
            ConfigurationBrowser.LastUsername = "anna";
            ConfigurationBrowser.AutoServer = false;
            // Both lists are cleared before adding, so the saved file holds exactly one entry in
            // each.
            ConfigurationBrowser.ServerList.Clear();
            ConfigurationBrowser.ServerList.Add("127.0.0.1");
            ConfigurationBrowser.HttpServerList.Clear();
            ConfigurationBrowser.HttpServerList.Add(new ConfigurationBrowser.HttpServerDefinition("127.0.0.1:5000", "Local"));
            ConfigurationBrowser.Save();
            Assert.IsTrue(File.Exists(Path.Combine(TestUserData.Folder, "Settings.config")));

            // These in-memory changes differ from what was saved, so the assertions show that Load
            // overwrites memory from the file.
            ConfigurationBrowser.HttpProtocol = false;
            ConfigurationBrowser.LastUsername = "other";
            ConfigurationBrowser.AutoServer = true;
            ConfigurationBrowser.Load();

            Assert.IsTrue(ConfigurationBrowser.Loaded);
            Assert.IsTrue(ConfigurationBrowser.HttpProtocol);
            Assert.AreEqual("127.0.0.1:8080", ConfigurationBrowser.HttpServer);
            Assert.AreEqual("Http11", ConfigurationBrowser.ProxyType);
            Assert.AreEqual("anna", ConfigurationBrowser.LastUsername);
            Assert.IsFalse(ConfigurationBrowser.AutoServer);
            CollectionAssert.AreEqual(new[] { "127.0.0.1" }, ConfigurationBrowser.ServerList);
            Assert.AreEqual(1, ConfigurationBrowser.HttpServerList.Count);
            Assert.AreEqual("127.0.0.1:5000", ConfigurationBrowser.HttpServerList[0].Url);
            Assert.AreEqual("Local", ConfigurationBrowser.HttpServerList[0].Name);
        }
    }
}
