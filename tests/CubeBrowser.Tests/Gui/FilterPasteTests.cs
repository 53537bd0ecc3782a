using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Gui.Controls;
using Jallalin.ZalnoZa.Gui.FilterPanel;
using Jallalin.ZalnoZa.Properties;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>
    /// The filter panel of the logged-in main window: a click on a filter tab opens its member
    /// list, and Ctrl+V of copied lines in its quick find includes the members those lines name.
    /// </summary>
    [TestClass]
    public class FilterPasteTests
    {
        [ClassInitialize]
        public static void LogIn(TestContext context)
        {
            TestLogin.StartProgram();
        }

        private static IEnumerable<Control> all(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in all(c)) yield return d;
            }
        }

        [TestMethod]
        public void PastedLinesIncludeTheMembersTheyName()
        {
            // The data manager of the tab the filter panel shows (the panel is made once a process).
            var manager = (DataManager)typeof(FilterPanel).GetField("dataManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(FilterPanel.Instance);
            var company = (SplitItem)manager.AddField(FieldPosition.Filters, CubeStructure.Structure.Fields.GetFieldByName("Company"));
            try
            {
                TestLogin.Wait(() => company.MemberLoadStatus == MemberLoadStatus.Loaded);
                company.ExcludeAll();
                General.Default.ShowFilterPasteSumary = false;

                var tab = all(FilterPanel.Instance).OfType<FilterFieldTab>().Single(t => t.Field == company);
                typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(tab, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

                Clipboard.SetText("Atlantis\tBeta Oil\r\n");
                var quickFind = all(FilterPanel.Instance).OfType<RETextBox>().Single();
                var args = new object[] { new Message(), Keys.Control | Keys.V };
                Assert.IsTrue((bool)typeof(RETextBox).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(quickFind, args));

                CollectionAssert.AreEqual(new[] { "Beta Oil" }, company.IncludedMembers.Select(m => m.Name).ToArray());
                // A named member takes its line's place in the manual sort order (a tab splits a line).
                Assert.AreEqual(1f, company.Members.Single(m => m.Name == "Beta Oil").ManualSort.Value);
            }
            finally
            {
                // The panel's tab (the first one in a small run) would keep the filter for later tests.
                manager.RemoveField(FieldPosition.Filters, company);
            }
        }
    }
}
