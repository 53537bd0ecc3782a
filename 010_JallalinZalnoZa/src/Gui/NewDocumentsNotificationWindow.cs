/*
 * Shows the user's last documents in a three-column list, bold while unread. The constructor
 * builds the list and starts LoadDocumentItems, an async void method that awaits the service and
 * then fills the list on the UI thread. Activating a row marks its document read through the same
 * service, sets its font to regular and opens its Url with the shell. Only when the document was
 * unread before does it then await NumberOfReadDocumentsChangedPostAction. UpdateTitleAppendix may
 * be called from any thread and moves itself onto the UI thread.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jallalin.ZalnoZa.Datastructure.UserData;
using WelleLia.CoreApiClientExtensions.ModelExtensions;

namespace Jallalin.ZalnoZa.Gui
{
    /// <summary>
    /// Lists the newest documents of the analytics feed, unread ones in bold. Opening a document
    /// marks it read and then runs NumberOfReadDocumentsChangedPostAction, so the ribbon badge
    /// follows.
    /// </summary>
    public class NewDocumentsNotificationWindow : Form
    {
        /// <summary>
        /// The fixed part of the caption; UpdateTitleAppendix adds to it.
        /// </summary>
        private const string BaseTitle = "New documents";

        private readonly ListView documentList;
        private string titleAppendix = string.Empty;

        /// <summary>
        /// Awaited after a previously unread document is opened, with this window as sender and
        /// empty args.
        /// </summary>
        public Func<object, EventArgs, Task> NumberOfReadDocumentsChangedPostAction { get; set; }

        public NewDocumentsNotificationWindow()
        {
            Text = BaseTitle;
            Size = new Size(560, 320);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            documentList = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                MultiSelect = false,
                HeaderStyle = ColumnHeaderStyle.Nonclickable
            };
            documentList.Columns.Add("Title", 300);
            documentList.Columns.Add("Type", 100);
            documentList.Columns.Add("Released", 120);
            // ItemActivate fires on the list's activation gesture, such as a double-click or Enter
            // on a row.
            documentList.ItemActivate += documentList_ItemActivate;
            Controls.Add(documentList);

            // Started without awaiting, so the constructor returns before the list is filled.
            LoadDocumentItems();
        }

        public void UpdateTitleAppendix(string appendix)
        {
            // Called from a worker thread, BeginInvoke queues the same call on the UI thread and
            // returns at once.
            if (InvokeRequired)
            {
                BeginInvoke((MethodInvoker)(() => UpdateTitleAppendix(appendix)));
                return;
            }
            // Null counts as empty, leaving the bare title; e.g. " (3)" gives "New documents (3)".
            titleAppendix = appendix ?? string.Empty;
            Text = BaseTitle + titleAppendix;
        }

        /// <summary>
        /// Fills the list from the documents the service fetched last.
        /// </summary>
        public async void LoadDocumentItems()
        {
            var documents = await UserProfileDataService.Instance.GetLastDocuments();
            // The window may be closed while the fetch runs; the list is not touched then.
            if (IsDisposed)
                return;
            if (InvokeRequired)
            {
                // The queued call runs the method again from the start on the UI thread, fetch
                // included.
                BeginInvoke((MethodInvoker)LoadDocumentItems);
                return;
            }
            // BeginUpdate and EndUpdate hold off redrawing while the list is rebuilt.
            documentList.BeginUpdate();
            documentList.Items.Clear();
            foreach (var document in documents)
            {
                // A null title, type or date gives an empty cell, so a missing value does not drop
                // the row.
                var item = new ListViewItem(new[]
                {
                    document.Title ?? string.Empty,
                    document.DocumentSerie?.DocumentType ?? string.Empty,
                    document.ReleaseDate?.ToShortDateString() ?? string.Empty
                })
                {
                    // Tag keeps the document for documentList_ItemActivate.
                    Tag = document,
                    Font = new Font(documentList.Font, document.IsRead ? FontStyle.Regular : FontStyle.Bold)
                };
                documentList.Items.Add(item);
            }
            documentList.EndUpdate();
        }

        private async void documentList_ItemActivate(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected.
            if (documentList.SelectedItems.Count == 0)
                return;
            var item = documentList.SelectedItems[0];
            var document = (ClientPortalFeedViewModelExtended)item.Tag;
            // Captured before MarkAsRead, so the post action depends on the state before opening.
            var wasRead = document.IsRead;
            UserProfileDataService.Instance.MarkAsRead(document);
            item.Font = new Font(documentList.Font, FontStyle.Regular);
            // With no Url nothing is opened, but the document is still marked read.
            if (!string.IsNullOrEmpty(document.Url))
                Process.Start(new ProcessStartInfo(document.Url));
            if (!wasRead && NumberOfReadDocumentsChangedPostAction != null)
                await NumberOfReadDocumentsChangedPostAction(this, EventArgs.Empty);
        }
    }
}
