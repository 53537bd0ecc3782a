using System;
using System.IO;
using System.Linq;
using System.Threading;
using CubeBrowserConfig;
using CubeServer;
using Jallalin.MeldeRo.Package;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Connection
{
    /// <summary>
    /// The program's connection, structure and data manager against the stand-in data server.
    /// </summary>
    [TestClass]
    public class ClientConnectionTests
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

        private static AuthenticationResult Login(string user, string password)
        {
            AuthenticationResult? result = null;
            ReceiveHandler handler = p =>
            {
                if (p is LoginResponsePackage)
                    result = ((LoginResponsePackage)p).Result;
            };
            ClientConnection.Connection.PackageReceived += handler;
            ClientConnection.Connection.Login(user, password);
            Wait(() => result != null);
            ClientConnection.Connection.PackageReceived -= handler;
            return result.Value;
        }

        private static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
            Assert.IsTrue(done(), "timed out");
        }

        [TestMethod]
        public void LoginIsRefusedWithAWrongPasswordAndAcceptedWithTheRightOne()
        {
            Assert.AreEqual(AuthenticationResult.Failed, Login("demo", "wrong"));
            Assert.AreNotEqual(ConnectionStatus.LoggedIn, ClientConnection.Connection.Status);

            Assert.AreEqual(AuthenticationResult.Accepted, Login("demo", "demo"));
            Assert.AreEqual(ConnectionStatus.LoggedIn, ClientConnection.Connection.Status);
            Assert.AreEqual("Sample Cube", UserLicense.Instance.Cubes.Single().Name);
        }

        /// <summary>
        /// Structure load into CubeStructure, then the first table (Production by Country and Year)
        /// through DataManager, with the sums the sample facts give.
        /// </summary>
        [TestMethod]
        public void FirstTableShowsProductionSummedFromTheSampleFacts()
        {
            Assert.AreEqual(AuthenticationResult.Accepted, Login("demo", "demo"));
            UserLicense.Instance.Username = "demo";
            UserLicense.Instance.ActiveCube = UserLicense.Instance.Cubes.Single();
            UserLicense.Instance.ActiveCube.LastUpdated = server.Cube.Version;

            CubeStructure.LoadStructure();
            Wait(() => CubeStructure.Structure.ExtensionsIsLoaded);
            var country = (SplitItem)CubeStructure.Structure.Fields.GetFieldByName("Country");
            Wait(() => country.Members.Count == 3);
            Assert.IsNotNull(CubeStructure.Structure.Measures.GetFieldByName("Production"));

            var manager = new DataManager();
            manager.RefreshData();
            Wait(() => manager.InputDataRequest?.Result != null);

            var result = manager.InputDataRequest.Result;
            var production = result.Tables[CubeStructure.Structure.Measures.GetFieldByName("Production").Id];
            int x = Enumerable.Range(0, result.ColDim.IndexCount).Single(i => result.ColDim[0, i].Item.MemberField.Name == "Norway");
            int y = Enumerable.Range(0, result.RowDim.IndexCount).Single(i => result.RowDim[0, i].Item.MemberField.Name == "2021");
            Assert.AreEqual(224f, production[x, y]);
            manager.Close();
        }
    }
}
