/*
 * Tests the ribbon drop-down menu by building DropDownForm, its rows and a RibbonButtonSimple
 * owner directly, without logging in. The image and design libraries are loaded once for the
 * class, before any form is built. Clicks go through the protected Control.OnMouseClick by
 * reflection, at points inside a row's bounds, and the press outside the menu goes through the
 * form's PreFilterMessage. The checks cover which row's event fires, toggle and group selection,
 * and that closing clears the rows and resets the owner's DropDownOpen flag.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Gui.DropDownElements;
using Jallalin.ZalnoZa.Gui.RibbonElements;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>
    /// The ribbons' drop-down menu: it opens under its ribbon button, a click on a row fires that
    /// row's event, and the menu then closes and hands the button back its closed state.
    /// </summary>
    [TestClass]
    public class DropDownTests
    {
        [ClassInitialize]
        public static void LoadDesigns(TestContext context)
        {
            ImageLibrary.LoadLibrary();
            DesignLibrary.LoadLibrary();
        }

        private static void click(Control control, Point point)
        {
            // Calls the protected OnMouseClick by reflection with a single left click at the given
            // client point, so no real mouse input is needed.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
        }

        [TestMethod]
        public void SingleLineButtonFiresAndClosesTheDropDown()
        {
            var owner = new RibbonButtonSimple("Totals") { HasDropDown = true };
            var form = new DropDownForm(null);
            // The second constructor argument is the row's closeOnClick flag: false keeps the menu
            // open after a click, true closes it.
            var keepOpen = new DropDownSingleLineButton("Display row totals", false) { ToggleButton = true };
            var close = new DropDownSingleLineButton("More options", true);
            DropDownButton clicked = null;
            keepOpen.DropDownButtonClicked += source => clicked = source;
            close.DropDownButtonClicked += source => clicked = source;

            form.AddElement(new DropDownHeader("Totals"));
            form.AddElement(keepOpen);
            form.AddElement(close);
            form.DropDownTheme = DropDownTheme.Contextual;
            form.DropDownParent = owner;
            // No ribbon click opened this menu, so the owner's flag is set here; closing the menu
            // must clear it again.
            owner.DropDownOpen = true;
            form.Show();
            try
            {
                Assert.IsTrue(form.Visible);
                // The form's client area must be tall enough for both rows.
                Assert.IsTrue(form.ClientSize.Height >= keepOpen.Height + close.Height);

                // A point 5 to the right of and 2 below a row's top-left corner lands inside that
                // row.
                click(form, new Point(keepOpen.Left + 5, keepOpen.Top + 2));
                Assert.AreSame(keepOpen, clicked);
                Assert.IsTrue(keepOpen.Selected, "a toggle row is checked by its click");
                Assert.IsTrue(form.Visible, "a row made with closeOnClick false keeps the menu open");

                click(form, new Point(close.Left + 5, close.Top + 2));
                Assert.AreSame(close, clicked);
                Assert.IsFalse(form.Visible);
                Assert.AreEqual(0, form.Elements.Count, "the next opening adds its own rows");
                Assert.IsFalse(owner.DropDownOpen, "the ribbon button is told the menu closed");
            }
            finally
            {
                form.Dispose();
            }
        }

        [TestMethod]
        public void GroupKeepsOneRowFocused()
        {
            var group = new DropDownGroup(true);
            var none = new DropDownSingleLineButton("Freeze only columns", false);
            var full = new DropDownSingleLineButton("Freeze rows and columns", false);
            group.Add(none);
            group.Add(full);
            // none starts as the group's focused row.
            group.SetFocus(none);

            // A click on the other row of the group moves the selection to it and clears it from
            // the first.
            full.PerformClick();

            Assert.IsTrue(full.Selected);
            Assert.IsFalse(none.Selected);
        }

        [TestMethod]
        public void PressOutsideClosesTheDropDown()
        {
            var owner = new RibbonButtonSimple("Freeze Rows") { HasDropDown = true };
            var form = new DropDownForm(null);
            // A bare Control serves as a window outside the menu; reading its Handle creates that
            // window.
            var ribbon = new Control();
            form.AddElement(new DropDownSingleLineButton("Freeze only columns", false));
            form.DropDownParent = owner;
            owner.DropDownOpen = true;
            form.Show();
            try
            {
                // The same message code is sent first with the form's own handle and then with
                // another window's, so only the target handle differs between the two checks.
                var inside = Message.Create(form.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                form.PreFilterMessage(ref inside);
                Assert.IsTrue(form.Visible, "a press on the menu itself leaves it open");

                var outside = Message.Create(ribbon.Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
                form.PreFilterMessage(ref outside);
                Assert.IsFalse(form.Visible);
                Assert.AreEqual(0, form.Elements.Count, "the next button's rows don't join these");
                Assert.IsFalse(owner.DropDownOpen);
            }
            finally
            {
                form.Dispose();
                ribbon.Dispose();
            }
        }
    }
}
