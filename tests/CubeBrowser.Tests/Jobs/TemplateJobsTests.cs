/*
 * Checks that a template saved under the user data Templates folder shows in the template search
 * dialog and that its quick find filters case-insensitively. The program is started once for the
 * class. The test saves the new active tab there as a template, reloads the favourites and opens
 * the dialog. It then reads the dialog's private search box and template tree through reflection,
 * types three search texts and checks the template node's visibility after each. The template file
 * is deleted in the finally block, even when an assertion fails.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.IO;
using Jallalin.ZalnoZa.Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Telerik.WinControls.UI;
using WelleLia.FileControl;

namespace CubeBrowser.Tests.Jobs
{
    /// <summary>
    /// Templates saved as UserData\Templates\&lt;name&gt;.ret, as "Save tab as template" does, listed by
    /// "Open template" (SearchTemplatesDialog).
    /// </summary>
    [TestClass]
    public class TemplateJobsTests
    {
        [ClassInitialize]
        public static void LogIn(TestContext context)
        {
            TestLogin.StartProgram();
        }

        [TestMethod]
        public void QuickFindShowsASavedTemplateByItsNameAndAllAgainWhenCleared()
        {
            TabPanel.MainInstance.AddTab(true);
            var tab = (Tab)TabPanel.MainInstance.ActiveTab;
            // The session name and the file name are the same text, so the node lookup below
            // matches the template whichever of the two the dialog shows.
            tab.Session.Name = "Quick find template";
            string path = Path.Combine(FilePath.UserData, "Templates", "Quick find template.ret");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            FileHandler.SaveTab(File.Open(path, FileMode.Create), tab);
            try
            {
                Favorites.Load();
                using (var dialog = new SearchTemplatesDialog())
                {
                    // Reads a private instance field of the dialog by name; a misspelt name makes
                    // GetField return null, and the call then fails with a NullReferenceException
                    // rather than a clear message.
                    T field<T>(string name) => (T)typeof(SearchTemplatesDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    var search = field<TextBox>("tbSearch");
                    // Single throws unless exactly one top-level node has this text, so a second
                    // template with the same name also fails the test.
                    var node = field<RadTreeView>("twTemplates").Nodes.Single(n => n.Text == "Quick find template");

                    // Upper-case "FIND" still has to match "Quick find template", so matching
                    // ignores case.
                    search.Text = "FIND";
                    Assert.IsTrue(node.Visible, "a top-level template matches by its own name");
                    search.Text = "no such template";
                    Assert.IsFalse(node.Visible);
                    search.Text = "";
                    Assert.IsTrue(node.Visible, "clearing the search shows every template again");
                }
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
