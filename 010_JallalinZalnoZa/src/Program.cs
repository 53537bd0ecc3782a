/*
 * Starts the desktop client, where one command-line argument is either a URI carrying a document
 * id or a file path. If the file's cube id matches a named mutex that already exists, the path is
 * appended to that cube's session file, WM_SHOWME is posted, and this process ends without showing
 * any window. Otherwise startup registers the unhandled-exception dialog, upgrades settings once,
 * and records the main thread for ReadWriteResourceLock's hang checks. It then loads the browser
 * configuration, starts ApplicationLoader and runs a message loop with no main form.
 * ReMenuStripRenderer paints grey gradient menu bars and orange-highlighted selected menu items.
 */
using Jallalin.ZalnoZa;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.Startup;
using Jallalin.ZalnoZa.ThreadSafety;
using WelleLia.FileControl;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Jallalin.ZalnoZa
{
    static class Program
    {
        static void Main(string[] args)
        {
            // ResolveFilename may also set ClientForm.DocumentId as a side effect; a URI argument
            // returns null here, so URI launches skip the file branch.
            string filename = ResolveFilename(args);
            if (!string.IsNullOrEmpty(filename))
            {
                try
                {
                    // Any exception from building the favorite or reading its CubeID lands in the
                    // outer catch, which shows a message and ends the process.
                    ClientForm.OpenFile = new Favorite(filename);
                    int cubeId = ClientForm.OpenFile.CubeID;
                    // A cube id of zero or below is treated as the old file format, and the
                    // process stops instead of starting.
                    if (cubeId > 0)
                    {
                        try
                        {
                            // OpenExisting throws when no mutex by that name exists, which sends
                            // control to the empty catch and on to normal startup; the returned
                            // handle itself is never used.
                            var mutex = Mutex.OpenExisting("cb-" + cubeId);
                            // Repeated launches for the same cube append further CRLF-terminated
                            // lines to the same session-open file rather than overwriting it.
                            System.IO.File.AppendAllText(System.IO.Path.Combine(FilePath.UserData, "session-open-" + cubeId + ".bin"), ClientForm.OpenFile.Path + "\r\n");
                            // The result is not checked, and the process returns right after
                            // posting.
                            var res = WinApi.PostMessage(
                                (IntPtr)0xffff, WinApi.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                            return;
                        }
                        catch (Exception)
                        {
                            // No running instance for this cube; continue with normal startup.
                        }
                    }
                    else
                    {
                        MessageBox.Show("Deprecated file format.  Try opening the file using File -> Open and resave it.");
                        return;
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Failed to open the file.");
                    return;
                }
            }

            // Registered only after the file hand-off, so failures in that early path go to its
            // own catches rather than to the dialog.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            upgradeApplicationSettingsIfNecessary();
            
            // Must be set before any lock is used so that debugWait can tell the main thread's
            // waits apart and start the hang checker for them.
            ReadWriteResourceLock.MainThread = Thread.CurrentThread;
            FileManager.EnsurePathExists(FilePath.UserData);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CubeBrowserConfig.ConfigurationBrowser.Load();

            ApplicationLoader loader = new ApplicationLoader();
            loader.Start();

            // Run with no form keeps the message loop alive until Application.Exit is called;
            // closing a window alone does not end it.
            Application.Run();
        }

        /// <summary>
        /// ExceptionObject is cast to Exception, so a non-Exception object, or a failure while
        /// reporting or showing the dialog, falls into the catch, which exits the application.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                ErrorCatcher.FeedBackException((Exception)e.ExceptionObject, string.Empty, true);
                GlobalExceptionHandler handler = new GlobalExceptionHandler((Exception)e.ExceptionObject);
                handler.ShowDialog();
            }
            catch (Exception)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Upgrade on each settings class pulls stored values from the previous application
        /// version. The flag is cleared only after Settings.Default.Upgrade because that call can
        /// bring back the earlier stored value of the flag itself.
        /// </summary>
        private static void upgradeApplicationSettingsIfNecessary()
        {
            if (Settings.Default.NeedSettingsUpgrade)
            {
                Chart.Default.Upgrade();
                Exporter.Default.Upgrade();
                ExcelExporter.Default.Upgrade();
                General.Default.Upgrade();
                MapSettings.Default.Upgrade();
                Settings.Default.Upgrade();
                Table.Default.Upgrade();

                Settings.Default.NeedSettingsUpgrade = false;
            }
        }

        /// <summary>
        /// Only exactly one argument is examined; zero or several give null. The argument is
        /// lowercased for the prefix test only. For example, the prefix followed by 42/ is stripped
        /// of the prefix and slashes to 42, which becomes ClientForm.DocumentId. Text that does not
        /// parse as an int sets nothing and still returns null.
        /// </summary>
        static string ResolveFilename(string[] args)
        {
            string filename = null;
            if (args.Length == 1)
            {
                if (args[0].ToLower().Contains(StartupUriHandler.URI_PROTOCOL_PREFIX))
                {
                    if (int.TryParse(args[0].Replace(StartupUriHandler.URI_PROTOCOL_PREFIX, "").Replace("/",""), out int id))
                    {
                        ClientForm.DocumentId = id;
                    }
                }
                else
                {
                    filename = args[0];
                }
            }

            return filename;
        }
    }

    /// <summary>
    /// Recolours WinForms menus, and most of its overrides only delegate to
    /// ToolStripProfessionalRenderer.
    /// </summary>
    internal class ReMenuStripRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            base.OnRenderToolStripBackground(e);

            // Only strips whose BackColor is the MenuBar system colour get the custom look; the
            // base painting is drawn first and then covered by the gradient.
            if (e.BackColor.Name == "MenuBar")
            {
                Rectangle r = e.AffectedBounds;

                Brush backgroundBrush =
                    new System.Drawing.Drawing2D.LinearGradientBrush(
                        r, Color.FromArgb(200, 200, 200), Color.FromArgb(150, 150, 150), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                Pen b1 = new Pen(Color.FromArgb(140, 140, 140));
                Pen b2 = new Pen(Color.FromArgb(180, 180, 180));

                e.Graphics.FillRectangle(backgroundBrush,r);
                // Three one-pixel lines run along the bottom, dark, light, then dark; with a
                // height of 24 they fall on rows 23, 22 and 21.
                e.Graphics.DrawLine(b1, 0, r.Height - 1, r.Width, r.Height - 1);
                e.Graphics.DrawLine(b2, 0, r.Height - 2, r.Width, r.Height - 2);
                e.Graphics.DrawLine(b1, 0, r.Height - 3, r.Width, r.Height - 3);
            }
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            base.OnRenderItemCheck(e);
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            base.OnRenderItemImage(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderMenuItemBackground(e);
            if (e.Item.Selected)
            {
                // Width-1 and Height-1 keep the outline inside the item, since DrawRectangle
                // covers one pixel more than its size in each direction.
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 240, 220)), 0, 0, e.Item.Width - 1, e.Item.Height - 1);
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(235, 169, 74)), 0, 0, e.Item.Width - 1, e.Item.Height - 1);
            }
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // Both branches set black, so selection never changes the text colour, and every item
            // is drawn in Arial 8.
            if (e.Item.Selected)
            {
                e.TextColor = Color.Black;
            }
            else
            {
                e.TextColor = Color.Black;
            }
            e.TextFont = new Font("Arial", 8);
            base.OnRenderItemText(e);
        }

        protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderItemBackground(e);
        }

        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
            base.OnRenderToolStripPanelBackground(e);
        }

        protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e)
        {
            base.OnRenderToolStripContentPanelBackground(e);
        }

        protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderToolStripStatusLabelBackground(e);
        }
    }
}
