using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure;
using Jallalin.ZalnoZa.Datastructure.License;
using Jallalin.ZalnoZa.Datastructure.UserData;
using Jallalin.ZalnoZa.Design;
using Jallalin.ZalnoZa.Feedback;
using Jallalin.ZalnoZa.Gui;
using Jallalin.ZalnoZa.Gui.FilterPanel;
using Jallalin.ZalnoZa.Gui.Help;
using Jallalin.ZalnoZa.Gui.Messages;
using Jallalin.ZalnoZa.Gui.TabElements;
using Jallalin.ZalnoZa.Gui.ToolPanelElements;
using Jallalin.ZalnoZa.IO;
using Jallalin.ZalnoZa.Properties;
using Jallalin.ZalnoZa.Startup;
using WelleLia.FileControl;
using GalaSoft.MvvmLight.Messaging;

namespace Jallalin.ZalnoZa
{
    /// <summary>
    /// The main window of one cube: the File and Help menus, the tab panel (ribbons, tabs and views),
    /// the filter panel and the field list. It holds the mutex "cb-&lt;cube&gt;" that tells a second
    /// start a window for that cube is open; such a start appends its file to
    /// UserData\session-open-&lt;cube&gt;.bin and broadcasts WM_SHOWME, and this window opens the files.
    /// </summary>
    internal class ClientForm : Form
    {
        private static ClientForm mainInstance;

        private readonly int cubeId;
        private readonly Mutex cubeMutex;
        private readonly CustomLayersProvider customLayersProvider;
        private MenuStrip menu;

        /// <summary>
        /// The file given on the command line, opened once the window is shown.
        /// </summary>
        public static Favorite OpenFile { get; set; }

        /// <summary>
        /// The document id of a start-up link (StartupUriHandler.URI_PROTOCOL_PREFIX).
        /// </summary>
        public static int DocumentId { get; set; }

        public static Form MainInstance => mainInstance;

        public ClientForm()
        {
            mainInstance = this;
            cubeId = UserLicense.Instance.ActiveCube.Id;
            cubeMutex = new Mutex(false, "cb-" + cubeId);

            SuspendLayout();
            Text = UserLicense.Instance.ActiveCube.Caption + " - Cube Browser";
            Icon = Resources.AppIcon;
            Size = new Size(1280, 800);
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;

            customLayersProvider = new CustomLayersProvider(
                FilePath.CombineUserData("SystemFiles", UserLicense.Instance.Username, "CustomLayers_" + cubeId + ".bin"));
            TabPanel.CreateTabPanel(customLayersProvider);
            var tabPanel = TabPanel.MainInstance;
            tabPanel.Dock = DockStyle.Fill;

            var filterPanel = FilterPanel.Instance;
            filterPanel.Dock = DockStyle.Right;

            var toolPanel = ToolPanel.Instance;
            toolPanel.Width = DesignLibrary.MainContainer.ToolPanelWidth;
            toolPanel.Dock = DockStyle.Right;

            menu = createMenu();
            MainMenuStrip = menu;

            // Docking runs from the last control added: the menu on top, the field list at the
            // right edge, the filter panel beside it, and the tab panel in what is left.
            Controls.Add(tabPanel);
            Controls.Add(filterPanel);
            Controls.Add(toolPanel);
            Controls.Add(menu);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Outlook is installed when it is registered for COM; where there is no COM registry
        /// (Mono), when the Outlook interop library can start an application.
        /// </summary>
        public static bool IsMSOutlookInstalled()
        {
            try
            {
                return Type.GetTypeFromProgID("Outlook.Application") != null;
            }
            catch (Exception)
            {
                return outlookStarts();
            }
        }

        private static bool outlookStarts()
        {
            try
            {
                return new Microsoft.Office.Interop.Outlook.Application() != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region Menu

        private MenuStrip createMenu()
        {
            var strip = new MenuStrip
            {
                BackColor = SystemColors.MenuBar,
                Renderer = new ReMenuStripRenderer(),
                Dock = DockStyle.Top
            };

            var file = new ToolStripMenuItem("File");
            file.DropDownItems.Add(new ToolStripMenuItem("New tab", null, (s, e) => TabPanel.MainInstance.AddTab(true), Keys.Control | Keys.T));
            file.DropDownItems.Add(new ToolStripMenuItem("Open...", null, open_Click, Keys.Control | Keys.O));
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(new ToolStripMenuItem("Save tab as...", null, (s, e) => TabPanel.MainInstance.SaveActiveTabAs(), Keys.Control | Keys.S));
            file.DropDownItems.Add(new ToolStripMenuItem("Save project as...", null, saveProject_Click));
            file.DropDownItems.Add(new ToolStripMenuItem("Send tab by e-mail", null, (s, e) => TabPanel.MainInstance.SendTabAsEmailAttachment())
            {
                Enabled = IsMSOutlookInstalled()
            });
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(new ToolStripMenuItem("Open template...", null, (s, e) =>
            {
                // The dialog lists what Favorites last loaded; templates saved since are read here.
                Library.Favorites.Load();
                new SearchTemplatesDialog().ShowDialog(this);
            }));
            file.DropDownItems.Add(new ToolStripMenuItem("Save tab as template...", null, saveTemplate_Click));
            file.DropDownItems.Add(new ToolStripMenuItem("Fill presentation from CubeScripts...", null, (s, e) => new Gui.PowerPointAuto.PowerpointAutoFiller().ShowDialog(this)));
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, e) => Close()));
            strip.Items.Add(file);

            var help = new ToolStripMenuItem("Help");
            help.DropDownItems.Add(new ToolStripMenuItem("System messages", null, (s, e) => new SystemMessageForm().ShowDialog(this)));
            help.DropDownItems.Add(new ToolStripMenuItem("Send feedback...", null, (s, e) => new SendFeedback().ShowDialog(this)));
            help.DropDownItems.Add(new ToolStripMenuItem("About", null, (s, e) => new AboutForm().ShowDialog(this)));
            strip.Items.Add(help);
            // The ribbon's Help button opens this menu.
            Messenger.Default.Register<RibbonHelpButtonMessage>(this, m => BeginInvoke((MethodInvoker)help.ShowDropDown));

            return strip;
        }

        /// <summary>
        /// Tabs (.ret) and templates (.red) are added as new tabs; for a project (.rep) the user
        /// chooses whether it replaces the open tabs.
        /// </summary>
        private void open_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog
            {
                Filter = "Jallalin Energy files (*.ret;*.rep;*.red)|*.ret;*.rep;*.red|All Files(*.*)|*.*"
            };
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            bool replace = false;
            if (Path.GetExtension(dialog.FileName).ToLowerInvariant() == ".rep")
            {
                var question = new OpenProjectDialog();
                question.ShowDialog(this);
                if (question.Result == DialogResult.Cancel)
                    return;
                replace = question.Result == DialogResult.Yes;
            }

            openFile(dialog.FileName, replace);
        }

        private void saveProject_Click(object sender, EventArgs e)
        {
            var dialog = new SaveFileDialog
            {
                Filter = "Jallalin Energy Project (*.rep)|*.rep|All Files(*.*)|*.*"
            };
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;

            try
            {
                FileHandler.SaveProject(dialog.OpenFile());
            }
            catch (Exception exception)
            {
                MessageBox.Show("Could not save project!");
                ErrorCatcher.FeedBackException(exception);
            }
        }

        /// <summary>
        /// Templates are tabs saved as UserData\Templates\&lt;name&gt;.ret, where Favorites finds them.
        /// </summary>
        private void saveTemplate_Click(object sender, EventArgs e)
        {
            var tab = FileHandler.GetActiveTab();
            var dialog = new SaveAsTemplateDialog(tab != null ? tab.Session.Name : string.Empty);
            dialog.ShowDialog(this);
            if (string.IsNullOrEmpty(dialog.NewName))
                return;

            // The file carries the template's name (the template list shows it); the tab keeps its own.
            string tabName = tab.Session.Name;
            bool customName = tab.Session.CustomName;
            tab.Session.Name = dialog.NewName;
            try
            {
                FileManager.EnsurePathExists(FilePath.UserData + "\\Templates\\");
                FileHandler.SaveTab(File.Open(FilePath.UserData + "\\Templates\\" + dialog.NewName + ".ret", FileMode.Create), tab);
            }
            catch (Exception exception)
            {
                MessageBox.Show("Could not save template!");
                ErrorCatcher.FeedBackException(exception);
            }
            finally
            {
                tab.Session.Name = tabName;
                tab.Session.CustomName = customName;
            }
        }

        private void openFile(string path, bool replace)
        {
            try
            {
                var missing = FileHandler.OpenFile(path, replace);
                if (missing.Count > 0)
                    MessageBox.Show(missing.Count + " item(s) of the file are not in this cube and were left out.", "Open file");
            }
            catch (Exception exception)
            {
                MessageBox.Show("Failed to open the file.");
                ErrorCatcher.FeedBackException(exception);
            }
        }

        #endregion

        #region Keyboard

        /// <summary>
        /// Ctrl+F opens the find bar of the current view; F5 refreshes the active tab as the
        /// ribbon's Update button does.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Control | Keys.F:
                    TabPanel.MainInstance.ShowFindControl();
                    return true;
                case Keys.F5:
                    TabPanel.MainInstance.ActiveTab.Manager.SetMapDirty();
                    TabPanel.MainInstance.ActiveTab.RefreshData();
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Start, hand-off and close

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            var lastSession = lastSessionPath();
            if (OpenFile != null)
            {
                openFile(OpenFile.Path, true);
                OpenFile = null;
            }
            else if (General.Default.ContinueFromLast && File.Exists(lastSession))
            {
                openFile(lastSession, true);
            }
            if (DocumentId != 0)
                openDocument();
        }

        /// <summary>
        /// Opens the document of a start-up link as the notifications window does: marks it read,
        /// updates the badge and opens its address. An id the feed does not list opens nothing.
        /// </summary>
        private async void openDocument()
        {
            int id = DocumentId;
            DocumentId = 0;
            var document = (await UserProfileDataService.Instance.GetLastDocuments()).FirstOrDefault(d => d.Id == id);
            if (document == null)
                return;
            UserProfileDataService.Instance.MarkAsRead(document);
            await TabPanel.MainInstance.RibbonFixed.OnNumberOfReadDocumentsChangedAction();
            if (!string.IsNullOrEmpty(document.Url))
                Process.Start(new ProcessStartInfo(document.Url));
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WinApi.WM_SHOWME)
            {
                showMe();
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Every window gets the broadcast; only the one of the cube whose list exists opens it.
        /// </summary>
        private void showMe()
        {
            var listPath = Path.Combine(FilePath.UserData, "session-open-" + cubeId + ".bin");
            if (!File.Exists(listPath))
                return;

            List<string> files;
            try
            {
                files = File.ReadAllLines(listPath).Where(l => l.Trim().Length > 0).ToList();
                File.Delete(listPath);
            }
            catch (Exception exception)
            {
                ErrorCatcher.FeedBackException(exception);
                return;
            }

            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();

            foreach (var file in files)
                openFile(file.Trim(), false);
        }

        private string lastSessionPath()
        {
            return $"{FilePath.UserData}\\Last\\{ClientConnection.Connection.UserName}_{cubeId}_2.rep";
        }

        /// <summary>
        /// The open tabs are kept as the last session (restored when General.ContinueFromLast is
        /// set), and the map's custom layers for the next start.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            try
            {
                FileManager.EnsurePathExists(FilePath.UserData + @"\Last\");
                FileHandler.SaveProject(new FileStream(lastSessionPath(), FileMode.Create, FileAccess.Write));
                if (TabPanel.MainInstance.CustomLayersConfiguration != null)
                    customLayersProvider.SaveCustomLayersConfiguration(TabPanel.MainInstance.CustomLayersConfiguration);
            }
            catch (Exception exception)
            {
                ErrorCatcher.FeedBackException(exception, "Saving the last session");
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            cubeMutex.Dispose();
            mainInstance = null;
            Application.Exit();
        }

        #endregion
    }
}
