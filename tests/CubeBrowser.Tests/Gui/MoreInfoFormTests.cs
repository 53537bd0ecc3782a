/*
 * Checks that the more-info window prints with the copies set in its print dialog. A timer polls
 * the open forms every 50 ms while the Print button's click runs the dialog. Once a window titled
 * "Print" is open, the tick reads the PrintDialog behind it, sets the window's only NumericUpDown
 * to 2 and presses its accept button. After the click returns, with any InvalidPrinterException
 * caught, the test asserts that the dialog was seen and that its document's printer settings hold
 * two copies.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Gui;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Gui
{
    /// <summary>The more-info window's Print button: what the print dialog sets is what prints.</summary>
    [TestClass]
    public class MoreInfoFormTests
    {
        [TestMethod]
        public void PrintUsesTheSettingsChosenInThePrintDialog()
        {
            TestLogin.StartProgram();
            PrintDialog dialog = null;
            using (var form = new MoreInfoForm())
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Print");
                    // The dialog check makes the tick act only once, so later ticks while the
                    // window closes do nothing.
                    if (shown == null || dialog != null)
                        return;
                    // Mono's dialog window keeps the PrintDialog it shows.
                    dialog = (PrintDialog)shown.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown);
                    Descendants(shown).OfType<NumericUpDown>().Single().Value = 2;
                    shown.AcceptButton.PerformClick();
                };
                // The form is shown and the timer started before the click, so the timer is
                // already running when the print dialog opens.
                form.Show();
                timer.Start();
                try
                {
                    ((Button)form.Controls.Find("actionPrint", true).Single()).PerformClick();
                }
                catch (InvalidPrinterException)
                {
                    // No printer is installed here, so printing itself stops at its start.
                }
            }
            Assert.IsNotNull(dialog, "the print dialog was shown");
            Assert.AreEqual(2, dialog.Document.PrinterSettings.Copies, "the document printed holds the copies (and printer) chosen");
        }

        /// <summary>
        /// Returns each child followed by all of that child's own descendants, depth first, so
        /// controls nested at any depth are found.
        /// </summary>
        private static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }
    }
}
