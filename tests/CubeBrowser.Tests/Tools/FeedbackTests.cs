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
            TestLogin.LogIn();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                using (var form = new SendFeedback())
                {
                    form.Show();
                    ((ComboBox)Control(form, "feedbackTypeSelect")).SelectedIndex = 1;
                    Control(form, "feedbackDesc").Text = "Wish: export to PDF";
                    Control(form, "feedbackText").Text = "A PDF export button";
                    ((Button)Control(form, "feedbackSend")).PerformClick();
                    // The stand-in server writes the type and the short description.
                    TestLogin.Wait(() => output.ToString().Contains("Feedback 2 from demo: Wish: export to PDF"));
                }
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        private static Control Control(Form form, string name)
        {
            return (Control)typeof(SendFeedback).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }
    }
}
