/*
 * Tests that feedback sent from the Send feedback form and from ErrorCatcher reaches the data
 * server, judged by the text the server prints to the console. AssertServerWrites logs in,
 * redirects Console.Out into a thread-safe StringWriter, runs the send action and waits until the
 * expected text appears, then restores the console. Control reads the form's private control
 * fields by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Feedback;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace CubeBrowser.Tests.Tools
{
    /// <summary>
    /// Help > Send feedback: the form's Send hands the chosen type and both texts to the data server.
    /// </summary>
    [TestClass]
    public class FeedbackTests
    {
        [TestMethod]
        public void SendPassesTheSuggestionToTheServer()
        {
            using (var form = new SendFeedback())
            {
                // Only the substring is matched, so the expected line holds the user name "demo"
                // and the description typed below, but not the feedbackText body.
                AssertServerWrites("Feedback 2 from demo: Wish: export to PDF", () =>
                {
                    form.Show();
                    ((ComboBox)Control(form, "feedbackTypeSelect")).SelectedIndex = 1;
                    Control(form, "feedbackDesc").Text = "Wish: export to PDF";
                    Control(form, "feedbackText").Text = "A PDF export button";
                    ((Button)Control(form, "feedbackSend")).PerformClick();
                });
            }
        }

        [TestMethod]
        public void AnErrorReportWithoutUserTextReachesTheServer()
        {
            // The leading part of the line is left out of the match, so only the user, the
            // "(Exception)" prefix and the message are checked.
            AssertServerWrites("from demo: (Exception)A file failed to open", () => ErrorCatcher.FeedBackException(new Exception("A file failed to open")));
        }

        /// <summary>The stand-in server writes the type and the short description of what it receives.</summary>
        private static void AssertServerWrites(string text, Action send)
        {
            TestLogin.LogIn();
            var output = new StringWriter();
            var console = Console.Out;
            // TextWriter.Synchronized lets the server write from another thread while Wait polls
            // ToString on this one.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                send();
                TestLogin.Wait(() => output.ToString().Contains(text));
            }
            finally
            {
                // Restoring in finally keeps later tests writing to the real console even when
                // send or Wait throws.
                Console.SetOut(console);
            }
        }

        private static Control Control(Form form, string name)
        {
            // If no field has this name, GetField returns null and GetValue throws
            // NullReferenceException.
            return (Control)typeof(SendFeedback).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
