/*
 * Checks the ribbons of the logged-in main window by reading each Ribbon's private elements list
 * through reflection and clicking a button, found by its text, at the centre of its bounds. The
 * first test asserts that each of five ribbon types holds buttons. It then clicks Increase,
 * Transpose and a Freeze Rows drop-down row on the table ribbon and checks the active tab's
 * configuration and data manager, restoring each value afterwards. The second test clicks a chart
 * ribbon button twice and checks that the second click adds no rows to the open drop-down.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.DataView;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Jallalin.ZalnoZa.Gui.TabElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>
    /// The ribbons of the logged-in main window: each is built with its buttons, and a click on
    /// a table ribbon button (or on a row of its drop-down) reaches that button's handler.
    /// </summary>
    [TestClass]
    public class RibbonTests
    {
        private static List<RibbonElement> elements(Ribbon ribbon)
        {
            // Reads Ribbon's private elements field by name; the cast fails if that field's type
            // changes.
            return (List<RibbonElement>)typeof(Ribbon).GetField("elements", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ribbon);
        }

        private static void click(Control control, Point point)
        {
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
        }

        private static void click(Ribbon ribbon, string text)
        {
            // Single throws when no button, or more than one, has this text.
            var button = elements(ribbon).OfType<RibbonButton>().Single(b => b.Text == text);
            // Clicks the button's centre; for example, a button at 10,4 sized 40 by 60 is clicked
            // at 30,34.
            click(ribbon, new Point(button.Left + button.Width / 2, button.Top + button.Height / 2));
        }

        [TestMethod]
        public void RibbonsBuildAndTheirButtonsReachTheirHandlers()
        {
            TestLogin.StartProgram();
            var panel = TabPanel.MainInstance;
            var ribbons = panel.Controls.OfType<Ribbon>().ToList();
            // Single also fails unless the panel holds exactly one ribbon of each listed type.
            foreach (var type in new[] { typeof(RibbonViewSelect), typeof(RibbonFixed), typeof(RibbonTable), typeof(RibbonChart), typeof(RibbonMap) })
                Assert.IsTrue(elements(ribbons.Single(r => r.GetType() == type)).OfType<RibbonButton>().Any(), type.Name);

            var table = ribbons.OfType<RibbonTable>().Single();
            CollectionAssert.IsSubsetOf(new[] { "Increase", "Decrease", "Totals", "Freeze Rows", "Transpose", "Copy", "Copy with headers", "Calculated", "Options", "Export" },
                elements(table).OfType<RibbonButton>().Select(b => b.Text).ToArray());
            var tab = panel.ActiveTab;

            // Increase must raise the decimals by one; the old count is written back afterwards.
            int decimals = tab.TableViewConfiguration.NumberOfDecimals;
            click(table, "Increase");
            Assert.AreEqual(decimals + 1, tab.TableViewConfiguration.NumberOfDecimals);
            tab.TableViewConfiguration.NumberOfDecimals = decimals;

            var rows = tab.Session.DataManager.Rows.Select(f => f.Name).ToArray();
            var cols = tab.Session.DataManager.Cols.Select(f => f.Name).ToArray();
            // Rows and columns must differ first, or Transpose could leave both unchanged and the
            // swap checks would pass without a real swap.
            CollectionAssert.AreNotEqual(rows, cols);
            click(table, "Transpose");
            CollectionAssert.AreEqual(cols, tab.Session.DataManager.Rows.Select(f => f.Name).ToArray());
            CollectionAssert.AreEqual(rows, tab.Session.DataManager.Cols.Select(f => f.Name).ToArray());
            // The second Transpose swaps rows and columns back.
            click(table, "Transpose");

            // The Freeze Rows drop-down opens with its modes; a row's click sets the mode.
            var freezed = tab.TableViewConfiguration.Freezed;
            // Starting from None makes the change to Full visible.
            tab.TableViewConfiguration.Freezed = TableViewConfiguration.FreezeType.None;
            click(table, "Freeze Rows");
            // The drop-down that the click opened is taken as the single visible DropDownForm.
            var form = Application.OpenForms.OfType<DropDownForm>().Single(f => f.Visible);
            try
            {
                var full = form.Elements.OfType<DropDownSingleLineButton>().Single(b => b.Text == "Freeze rows and columns");
                click(form, new Point(full.Left + 5, full.Top + 2));
                Assert.AreEqual(TableViewConfiguration.FreezeType.Full, tab.TableViewConfiguration.Freezed);
            }
            finally
            {
                // Closed in finally so an open drop-down does not carry into later tests.
                form.CloseDropDown();
                tab.TableViewConfiguration.Freezed = freezed;
            }
        }

        [TestMethod]
        public void AClickOnAChartTypeButtonWhoseDropDownIsOpenAddsNothingToIt()
        {
            TestLogin.StartProgram();
            var chart = TabPanel.MainInstance.Controls.OfType<RibbonChart>().Single();
            click(chart, "XY Chart");
            var form = Application.OpenForms.OfType<DropDownForm>().Single(f => f.Visible);
            try
            {
                // Row count before the second click, which must leave it unchanged.
                int count = form.Elements.Count;
                click(chart, "XY Chart");
                Assert.AreEqual(count, form.Elements.Count);
            }
            finally
            {
                form.CloseDropDown();
            }
        }
    }
}
