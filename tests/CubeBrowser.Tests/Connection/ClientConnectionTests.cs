using System;
using System.Linq;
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
        [TestMethod]
        public void LoginIsRefusedWithAWrongPasswordAndAcceptedWithTheRightOne()
        {
            Assert.AreEqual(AuthenticationResult.Failed, TestLogin.Login("demo", "wrong"));
            Assert.AreNotEqual(ConnectionStatus.LoggedIn, ClientConnection.Connection.Status);

            Assert.AreEqual(AuthenticationResult.Accepted, TestLogin.Login("demo", "demo"));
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
            TestLogin.LogIn();

            CubeStructure.LoadStructure();
            TestLogin.Wait(() => CubeStructure.Structure.ExtensionsIsLoaded);
            var country = (SplitItem)CubeStructure.Structure.Fields.GetFieldByName("Country");
            var year = (SplitItem)CubeStructure.Structure.Fields.GetFieldByName("Year");
            // A field without members yet leaves a new DataManager's layout Invalid (nothing is requested).
            TestLogin.Wait(() => country.Members.Count == 3 && year.Members.Count > 0);
            Assert.IsNotNull(CubeStructure.Structure.Measures.GetFieldByName("Production"));

            var manager = new DataManager();
            manager.RefreshData();
            TestLogin.Wait(() => manager.InputDataRequest?.Result != null);

            var result = manager.InputDataRequest.Result;
            var production = result.Tables[CubeStructure.Structure.Measures.GetFieldByName("Production").Id];
            int x = Enumerable.Range(0, result.ColDim.IndexCount).Single(i => result.ColDim[0, i].Item.MemberField.Name == "Norway");
            int y = Enumerable.Range(0, result.RowDim.IndexCount).Single(i => result.RowDim[0, i].Item.MemberField.Name == "2021");
            Assert.AreEqual(224f, production[x, y]);
            manager.Close();
        }

        /// <summary>
        /// Marking a list Valid refreshes again from within RefreshData. When that inner request is
        /// answered and calculated before the outer call goes on, the manager stays Idle.
        /// </summary>
        [TestMethod]
        public void RefreshAnsweredFromWithinEndsIdle()
        {
            TestLogin.StartProgram();
            var manager = new DataManager();
            var testThread = System.Threading.Thread.CurrentThread;
            manager.Rows.OnFieldListChanged += (source, args) =>
            {
                if (System.Threading.Thread.CurrentThread == testThread && manager.Status == DataManagerStatus.Loading)
                    TestLogin.Wait(() => manager.Status == DataManagerStatus.Idle);
            };
            manager.RefreshData();
            TestLogin.Wait(() => manager.InputDataRequest != null && manager.InputDataRequest.Done && manager.Status == DataManagerStatus.Idle);
            manager.Close();
        }
    }
}
