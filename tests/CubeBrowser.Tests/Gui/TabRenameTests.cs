/*
 * Checks that a tab rename started by a double-click ends when Return commits it, so a later lost
 * focus of the same hidden box leaves another tab's name alone. The test adds two tabs and reaches
 * the panel's private rename box and handlers through reflection. It renames the first tab, then
 * makes the second one active and fires the box's lost-focus handler, as a dialog taking the focus
 * would. The finally block waits for the tabs before it closes both.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>A double-click on a tab opens a box over it; Return gives the tab the box's text.</summary>
    [TestClass]
    public class TabRenameTests
    {
        [TestMethod]
        public void ARenameEndsWithItsBoxAndALaterDialogRenamesNothing()
        {
            TestLogin.StartProgram();
            TabPanel panel = TabPanel.MainInstance;
            panel.AddTab(true);
            var renamed = (Tab)panel.ActiveTab;
            panel.AddTab(true);
            var other = (Tab)panel.ActiveTab;
            string name = other.Session.Name;
            // Invokes a private instance method of TabPanel by name on this panel with the given
            // arguments.
            Action<string, object[]> call = (method, args) => typeof(TabPanel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, args);
            var box = (TextBox)typeof(TabPanel).GetField("tbName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            try
            {
                panel.ActiveTab = renamed;
                // The point is 10 pixels in from the tab's left edge and halfway down, so the
                // double-click lands on the tab being renamed.
                Point inside = new Point(renamed.Bounds.X + 10, renamed.Bounds.Y + renamed.Bounds.Height / 2);
                call("OnMouseDoubleClick", new object[] { new MouseEventArgs(MouseButtons.Left, 2, inside.X, inside.Y, 0) });
                Assert.IsTrue(box.Visible);
                box.Text = "Tab four";
                call("tb_KeyDown", new object[] { box, new KeyEventArgs(Keys.Return) });
                Assert.AreEqual("Tab four", renamed.Session.Name);

                // Under Mono the hidden box kept the focus; a dialog opened on another tab takes it.
                panel.ActiveTab = other;
                call("tb_LostFocus", new object[] { box, EventArgs.Empty });
                // name was read before any rename, so equality shows that the lost focus did not
                // give the now active tab the box's text "Tab four".
                Assert.AreEqual(name, other.Session.Name);
            }
            finally
            {
                TestLogin.WaitForTabs();
                panel.CloseTab(other);
                panel.CloseTab(renamed);
            }
        }
    }
}
