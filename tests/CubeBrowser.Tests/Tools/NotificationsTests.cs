/*
 * Tests that the analytics document feed is read through UserProfileDataService from the web API,
 * with read state kept in the user's profile. The first test deletes the profile file so every
 * document starts unread, marks one and reads again. The second calls ClientForm.OnShown by
 * reflection with a start-up DocumentId and checks the profile's ReadDocumentIds and the ribbon
 * badge. It puts the original read ids back and saves them in finally. Read polls the returned
 * task instead of blocking on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UserData;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using WelleLia.CoreApiClientExtensions.ModelExtensions;
using WelleLia.FileControl;

namespace CubeBrowser.Tests.Tools
{
    /// <summary>
    /// The analytics notifications read from the stand-in web API (with the program's CoreApiURL pointed at it).
    /// </summary>
    [TestClass]
    public class NotificationsTests
    {
        [TestMethod]
        public void NotifyingDocumentsComeNewestFirstAndStayReadOnceOpened()
        {
            TestLogin.StartWebApi();
            UserLicense.Instance.Username = "demo";
            UserLicense.Instance.Password = "demo";
            // Removing the stored profile drops read ids left by earlier runs, so the assertion
            // that nothing is read holds.
            File.Delete(FilePath.CombineUserData("demo_profile.json"));
            var service = UserProfileDataService.Instance;

            var documents = Read(service);
            CollectionAssert.AreEqual(new[] { "Yearly production review", "Production outlook for Norway" }, documents.Select(d => d.Title).ToArray());
            Assert.IsTrue(documents.All(d => !d.IsRead));

            // The read mark lives in the service's profile, so the next fetch reports the first
            // document read and the second still unread.
            service.MarkAsRead(documents[0]);
            var again = Read(service);
            Assert.IsTrue(again[0].IsRead);
            Assert.IsFalse(again[1].IsRead);
        }

        [TestMethod]
        public void AStartUpLinkMarksItsDocumentReadOnceTheWindowIsShownAndTheBadgeDrops()
        {
            TestLogin.StartProgram();
            var service = UserProfileDataService.Instance;
            var shown = typeof(ClientForm).GetMethod("OnShown", BindingFlags.NonPublic | BindingFlags.Instance);
            // ReadDocumentIds is the service's own list, so clearing it here and checking it later
            // act on live state.
            var readIds = ((UserProfileData)typeof(UserProfileDataService).GetProperty("Profile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service)).ReadDocumentIds;
            // ToList takes a copy, because the list itself is cleared next and refilled in
            // finally.
            var readBefore = readIds.ToList();
            readIds.Clear();
            var badge = (RibbonButton)typeof(RibbonFixed).GetField("ribbonNotificationButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(TabPanel.MainInstance.RibbonFixed);
            try
            {
                ClientForm.DocumentId = 99; // a link to a document the feed does not list
                shown.Invoke(ClientForm.MainInstance, new object[] { EventArgs.Empty });
                // OnShown resets DocumentId to 0 even when the linked document is not in the feed.
                Assert.AreEqual(0, ClientForm.DocumentId);

                Read(service);
                // Setting the badge to 2 makes the drop to 1 after id 2 is read observable.
                badge.SetBadgeText("2", true); // both listed documents unread, as the ribbon shows them
                ClientForm.DocumentId = 2;
                shown.Invoke(ClientForm.MainInstance, new object[] { EventArgs.Empty });
                // Id 2 is marked read asynchronously after OnShown returns, so the test waits for
                // it.
                TestLogin.Wait(() => readIds.Contains(2));
                Assert.AreEqual(0, ClientForm.DocumentId);
                // badgeText is private, so it is read by reflection.
                Assert.AreEqual("1", typeof(RibbonButton).GetField("badgeText", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(badge));
            }
            finally
            {
                // Refilling the list and calling the private Save writes the earlier read ids back
                // to the profile.
                readIds.Clear();
                foreach (int id in readBefore)
                    readIds.Add(id);
                typeof(UserProfileDataService).GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, null);
            }
        }

        /// <summary>As the ribbon awaits it: the continuations come back through this thread's messages.</summary>
        private static IList<ClientPortalFeedViewModelExtended> Read(UserProfileDataService service)
        {
            var read = service.GetLatestDocumentsFromServer();
            // The task's continuations run through this thread's messages, so blocking on Result
            // before the task completes would stop them from running.
            TestLogin.Wait(() => read.IsCompleted);
            return read.Result;
        }
    }
}
