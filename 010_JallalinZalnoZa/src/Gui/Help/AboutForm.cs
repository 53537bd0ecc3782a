/*
 * Fills an About dialog from the current user license and client connection: the cube name and its
 * last-update date, the user, the license expiry, the application version with process bitness,
 * and the connection text. A release-notes link, shown only to internal users, opens the notes
 * file only after a time-limited existence check.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Properties;

namespace Jallalin.ZalnoZa.Gui.Help
{
    /// <summary>
    /// About form.
    /// </summary>
    public partial class AboutForm : Form
    {
        private const string RELEASE_NOTES_FILE = @"\\fileserver.example\Common\Technology\Release Notes\WelleLia.CubeBrowser.md";
        private const int TIMEOUT_CHECK_RELEASE_NOTES_FILE = 1000; 
        public static string AboutText { get; set; }

        public AboutForm()
        {
            InitializeComponent();

            // The label is auto-sized, so its width follows the cube name; the date label is then
            // moved to start 10 pixels past its right edge.
            infoCubeVersionLabel.Text = UserLicense.Instance.ActiveCube.Name + " version:";            

            lblUserName.Text = "User: " + UserLicense.Instance.FirstLastName +
                               ", logged in as: " + UserLicense.Instance.Username;                        

            cubeVersion.Text = $"{UserLicense.Instance.ActiveCube.LastUpdated:yyyy-MM-dd}";            
            
            cubeVersion.Left = infoCubeVersionLabel.Right + 10;

            lblExpireDate.Text = $"Your license is valid until {UserLicense.Instance.ExpireDate:yyyy-MM-dd}";

            // A pointer is 8 bytes in a 64-bit process and 4 in a 32-bit one.
            var version = IntPtr.Size == 8 ? "x64" : "x86";
            browserVersion.Text = $"{UserLicense.Instance.VersionText} ({version})";

            infoConnection.Text = ClientConnection.Connection.ConnectionText;

            infoGeneral.Text = "The Cube Browser is a proprietary Jallalin Energy client software to interface Jallalin cubes.";

            // A non-empty static AboutText wins; otherwise only the cube with Id 1 gets the fixed
            // description, and any other cube leaves the label empty.
            if (!string.IsNullOrEmpty(AboutText))
            {
                infoDataUpdate.Text = AboutText;
            }
            else if (UserLicense.Instance.ActiveCube.Id == 1)
            {
                infoDataUpdate.Text =
                    @"UCube is updated with new data and forward curves in the beginning of each month. UCube is a global upstream database based on open sources and Jallalin Energy insight. ";
            }

            linkLabel1.Visible = UserLicense.Instance.Internal;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(IsFileAccessible(RELEASE_NOTES_FILE, TIMEOUT_CHECK_RELEASE_NOTES_FILE))
                System.Diagnostics.Process.Start(RELEASE_NOTES_FILE);
            else
                MessageBox.Show(@"Release notes are not available");
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            Icon = Resources.AppIcon;
        }

        private static bool IsFileAccessible(string filePath, int timeout)
        {
            // File.Exists runs on a worker task because a share path can block for a long time;
            // any exception counts as not accessible.
            var fileAccessTask = new Task<bool>(() =>
            {
                try
                {
                    return System.IO.File.Exists(filePath);
                }
                catch (Exception)
                {
                    return false;
                }
            });

            fileAccessTask.Start();

            // Wait returns false after the timeout (1000 ms here), and && then skips Result, which
            // would otherwise block until the task ends; the task is not cancelled and keeps
            // running.
            return fileAccessTask.Wait(timeout) && fileAccessTask.Result;
        }
    }
}
